/*
 * Request body activating a device by serial number, with the WiFi name, password and location to
 * use.
 */
namespace AlreRia.Core.Api.Models
{
    public class SendActivateDeviceRequest
    {
        public string SerialNumber { get; set; }
        public string WifiName { get; set; }
        public string WifiPassword { get; set; }
        public string Location { get; set; }
    }
}
