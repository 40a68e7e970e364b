/*
 * Holds a Wi-Fi network's name, state, password, signal and BSSID, with name, state and password
 * notifying bound views. Equality, both as an override and through IEqualityComparer, compares
 * only the network name.
 */
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.Data
{
    public class WifiMonitorData : MvxNotifyPropertyChanged, System.Collections.IEqualityComparer, IWifiMonitorData
    {
        private string _wifiName = "";
        private int _wiFiState;
        private string _wifiPassword = "";
        public int Signal { get; set; }
        public string Bssid { get; set; }
        public string WifiName
        {
            get => _wifiName;
            set => SetProperty(ref _wifiName, value, propertyName: nameof(WifiName));
        }

        public int WiFiState
        {
            get => _wiFiState;
            set => SetProperty(ref _wiFiState, value, propertyName: nameof(WiFiState));
        }

        public string WifiPassword
        {
            get => _wifiPassword;
            set => SetProperty(ref _wifiPassword, value, propertyName: nameof(WifiPassword));
        }

        public override bool Equals(object obj)
        {
            var p = obj as WifiMonitorData;
            if (p == null)
                return false;

            // Two entries with the same name but different BSSID or signal count as equal.
            return _wifiName == p.WifiName;
        }

        /// <summary>
        /// Both arguments must be non-null WifiMonitorData instances; any other input makes the
        /// as-casts yield null and reading WifiName throws.
        /// </summary>
        public bool Equals(object x, object y)
        {
            WifiMonitorData p1 = x as WifiMonitorData;
            WifiMonitorData p2 = y as WifiMonitorData;
            return p1.WifiName == p2.WifiName;
        }

        /// <summary>
        /// Hashes the network name, so entries that Equals matches by name share a hash.
        /// </summary>
        public int GetHashCode(object obj)
        {
            // Null input, another type or a null name all hash to 0.
            return (obj as WifiMonitorData)?.WifiName?.GetHashCode() ?? 0;
        }
    }
}
