/*
 * Connectivity check for the app. UpdateNetworkStatus asks Android's ConnectivityManager for the
 * active network and stores the result in State, which keeps that value until the next call.
 */
using Android.Content;
using Android.Net;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;

namespace AlreRia.Droid.Http
{
    public enum NetworkState
    {
        Connected,
        Disconnected
    }

    /// <summary>
    /// Reads the active network once per UpdateNetworkStatus call.
    /// </summary>
    public class NetworkStatusMonitor
    {
        /// <summary>
        /// Connected is the enum's default, so State reads Connected until UpdateNetworkStatus has
        /// run once.
        /// </summary>
        public NetworkState State { get; private set; }

        public void UpdateNetworkStatus()
        {
            var connectivityManager = (ConnectivityManager)Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext.GetSystemService(Context.ConnectivityService);
            var activeNetworkInfo = connectivityManager.ActiveNetworkInfo;
            // No active network at all yields a null info, which counts as Disconnected just like
            // a network that is present but not connected.
            State = activeNetworkInfo != null && activeNetworkInfo.IsConnected ? NetworkState.Connected : NetworkState.Disconnected;
        }
    }
}
