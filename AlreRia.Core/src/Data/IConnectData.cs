/*
 * Collects the fields that IApiManager.ActivateDevice and GetDeviceState take: serial number,
 * BSSID, network name and password, device id and location.
 */
namespace AlreRia.Core.Data
{
    public interface IConnectData
    {
        string SerialNumber { get; set; }
        string Bssid { get; set; }
        string WifiName { get; set; }
        string WifiPassword { get; set; }
        int AlreRiaDeviceId { get; set; }
        string Location { get; set; }
    }
}
