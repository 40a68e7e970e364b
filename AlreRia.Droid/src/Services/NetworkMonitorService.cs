/*
 * Tracks whether the device has a network, its connection type, and whether the connection counts
 * as fast, using ConnectivityManager. The status is read once in the constructor and again on each
 * Resumed event of the foreground listener. Changed fires with the old and new status only when
 * the type or the fast flag differs. Dispose unhooks from Resumed and releases the manager.
 */
using System;

using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Android.Telephony;
using Java.Lang;

using MvvmCross.Platform;
using MvvmCross.Platform.Droid;
using AlreRia.Core.Network;

using Exception = System.Exception;
using Object = Java.Lang.Object;

namespace AlreRia.Droid.Services
{
	public class NetworkMonitorService : INetworkMonitorService, IDisposable
	{
		readonly ConnectivityManager _connectivityManager;
		readonly IForegroundListenerService _foregroundListener;

		NetworkStatus _networkStatus;

		public NetworkMonitorService(IForegroundListenerService foregroundListener)
		{
			_connectivityManager = (ConnectivityManager)Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext.GetSystemService(Context.ConnectivityService);
			_foregroundListener = foregroundListener;

			_networkStatus = GetNetworkStatus();

			_foregroundListener.Resumed += Check;
		}

		public NetworkStatus Status
		{
			get { return _networkStatus; }
		}

		public void Check()
		{
			var newNetworkStatus = GetNetworkStatus();

			// Comparing the two fields rather than the objects means a new NetworkStatus with
			// equal values raises no event.
			if (newNetworkStatus.ConnectionType != _networkStatus.ConnectionType || newNetworkStatus.IsFastNetwork != _networkStatus.IsFastNetwork)
			{
				var oldNetworkStatus = _networkStatus;
				_networkStatus = newNetworkStatus;

				Changed(oldNetworkStatus, newNetworkStatus);
			}
		}

		public bool IsWifiConnected()
		{
			var ctx = Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;
			var mgr = ctx.GetSystemService(Context.WifiService) as WifiManager;
			// Counts as connected only with Wi-Fi enabled, a network id other than -1 and an SSID
			// other than Android's placeholder for an unknown network.
			return  mgr != null && mgr.IsWifiEnabled && mgr.ConnectionInfo.NetworkId != -1 && mgr.ConnectionInfo.SSID != UNKNOWNSSID;
		}

		/// <summary>
		/// Starts with an empty handler so Check can raise the event without a null check.
		/// </summary>
		public event Action<NetworkStatus, NetworkStatus> Changed = (e, m) => { };

		private const string UNKNOWNSSID = "<unknown ssid>";

		/// <summary>
		/// Only LTE is listed, so any other cellular subtype yields IsFastNetwork false.
		/// </summary>
		static readonly NetworkType[] FastNetworkTypes = new[]
		{
			// https://stackoverflow.com/questions/2802472/detect-network-connection-type-on-android/2803128#2803128
			// http://developer.android.com/reference/android/telephony/TelephonyManager.html#NETWORK_TYPE_1xRTT

			NetworkType.Lte,
		};

		public void Dispose()
		{
			_connectivityManager.Dispose();
			_foregroundListener.Resumed -= Check;
		}

		private NetworkStatus GetNetworkStatus()
		{
			var activeNetworkInfo = _connectivityManager.ActiveNetworkInfo;

			if (activeNetworkInfo == null || !activeNetworkInfo.IsConnectedOrConnecting)
			{
				return new NetworkStatus(NetworkConnectionType.NoNework);
			}

			// Check for Wifi

			var networkType = activeNetworkInfo.Type;

			if (networkType == ConnectivityType.Wifi)
			{
				// Wi-Fi is reported as fast without looking at its speed.
				return new NetworkStatus(NetworkConnectionType.Wifi, true);
			}

			// Check for various cell types that are considered fast

			return new NetworkStatus(NetworkConnectionType.Cellular, Array.IndexOf(FastNetworkTypes, activeNetworkInfo.Subtype) != -1);
		}
	}
}
