/*
 * Wi-Fi operations for the core: scanning, listing network names as an ObservableCollection,
 * connecting, checking credentials, reading the current SSID and checking ports. IP is a settable
 * string.
 */
using AlreRia.Core.Api.Models;
using AlreRia.Core.Data;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using AlreRia.Core.ViewModels;

namespace AlreRia.Core.Services
{
    public interface IWifiMonitorService
    {
        string IP { get; set; }
        void ScanWifiNetworks();
        ObservableCollection<string> GetWifiNetworks();
        bool ConnectToWifiNetwork(WifiMonitorData selectedNetwork);
        bool CheckWifiConnection(string networkSSID, string networkPass);
        string GetCurrentSsid();
        /// <summary>
        /// Returns nothing and reports its results through the WifiMonitorViewModel.GetOpenPorts
        /// delegate instead.
        /// </summary>
        void CheckPorts(List<IpBlackPorts> _ports, List<int> blackPorts,WifiMonitorViewModel.GetOpenPorts showOpenPorts);
    }
}
