/*
 * Pairs a network name with its password as two settable strings.
 */
namespace AlreRia.Core.Data
{
    public interface IWifiMonitorData
    {
        string WifiName { get; set; }
        string WifiPassword { get; set; }
    }
}
