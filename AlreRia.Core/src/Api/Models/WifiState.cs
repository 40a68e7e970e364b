/*
 * Describes a WiFi network by SSID and BSSID with an integer signal value.
 */
namespace AlreRia.Core.Api.Models
{
    public class WifiState
    {
        public string Ssid { get; set; }
        public int Signal { get; set; }
        public string Bssid { get; set; }
    }
}
