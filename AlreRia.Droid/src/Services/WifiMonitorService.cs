/*
 * Android side of the Wi-Fi monitor. GetCurrentSsid is the one real query: it reads WifiManager's
 * connection info and turns it into either a network name or one of the marker strings
 * "NoConnected" and "5000". CheckWifiConnection builds on that query. The network list is handed
 * out as one shared collection that nothing here fills.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Android.Content;
using Android.Net.Wifi;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using AlreRia.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;

namespace AlreRia.Droid.Services
{
    /// <summary>
    /// Reports the phone's current Wi-Fi: "NoConnected" when there is none and "5000" for a 5 GHz
    /// network, which the Akita cannot join.
    /// </summary>
    public class WifiMonitorService : IWifiMonitorService
    {
        /// <summary>
        /// Android reports this text as the SSID when the name cannot be read, which is treated
        /// like having no connection.
        /// </summary>
        private const string UNKNOWNSSID = "<unknown ssid>";
        private readonly ObservableCollection<string> _wifiNetworks = new ObservableCollection<string>();

        public string IP { get; set; }

        public void ScanWifiNetworks()
        {
        }

        public ObservableCollection<string> GetWifiNetworks()
        {
            return _wifiNetworks;
        }

        public bool ConnectToWifiNetwork(WifiMonitorData selectedNetwork)
        {
            return false;
        }

        public bool CheckWifiConnection(string networkSSID, string networkPass)
        {
            // Compares only against the name GetCurrentSsid returns; the password argument plays
            // no part, and a 5 GHz network only matches a networkSSID of "5000".
            return GetCurrentSsid() == networkSSID;
        }

        public string GetCurrentSsid()
        {
            var context = Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;
            var wifiManager = context.GetSystemService(Context.WifiService) as WifiManager;
            var info = wifiManager?.ConnectionInfo;
            // NetworkId -1 means the phone is not associated with any network.
            if (info == null || info.NetworkId == -1 || info.SSID == UNKNOWNSSID)
            {
                return "NoConnected";
            }
            // Frequency is in MHz: 2437 falls through to the name, while 5180 returns "5000" in
            // place of the name.
            if (info.Frequency > 4900)
            {
                return "5000";
            }
            // Android quotes readable SSIDs, so "\"Home\"" becomes Home.
            return info.SSID.Trim('"');
        }

        public void CheckPorts(List<IpBlackPorts> _ports, List<int> blackPorts, WifiMonitorViewModel.GetOpenPorts showOpenPorts)
        {
        }
    }
}
