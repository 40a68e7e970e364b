/*
 * Request body carrying the serial number of a device to register.
 */
namespace AlreRia.Core.Api.Models
{
    public class RegisterAkitaFB
    {
        public string AlreRiaDeviceSerialNumber { get; set; }
    }
}
