/*
 * Implicit values give WiFi 0 and Ethernet 1, so a field left at its default value reads as WiFi.
 */
namespace AlreRia.Core.Api.Models
{
    public enum DeviceInterfaces
    {
        WiFi,
        Ethernet
    }
}
