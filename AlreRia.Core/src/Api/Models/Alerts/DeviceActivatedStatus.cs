/*
 * Activated is 0, so a field left at its default value reads as Activated.
 */
namespace AlreRia.Core.Api.Models.Alerts
{
    public enum DeviceActivatedStatus
    {
        Activated = 0,
        NotActivated = 1
    }
}
