/*
 * Carries a serial number, BSSID, Wi-Fi name and password, device id and location as plain
 * auto-properties with no change notification.
 */
namespace AlreRia.Core.Data
{
    public class ConnectData : IConnectData
    {
        public string SerialNumber { get; set; }
        public string Bssid { get; set; }
        public string WifiName { get; set; }
        public string WifiPassword { get; set; }

        public int AlreRiaDeviceId { get; set; }

        public string Location { get; set; }
    }
}
