/*
 * Request body changing a device's WiFi name, password and BSSID, keyed by a nullable device id.
 */
namespace AlreRia.Core.Api.Models
{
	public class SendChangeWifiSettingsRequest
	{
        public int? AlreRiaDeviceId { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string Bssid { get; set; } 
	}
}
