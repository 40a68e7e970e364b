/*
 * Request body with a user's email, name and password plus a device serial number and WiFi name
 * and password.
 */
namespace AlreRia.Core.Api.Models
{
    public class UserRequest

    {
        public string Email { get; set; }
        public string Name { get; set; }
        public string AlreRiaDeviceSerialNumber { get; set; }
        public string Password { get; set; }
        public string WiFiName { get; set; }
        public string WiFiPassword { get; set; }
    }
}
