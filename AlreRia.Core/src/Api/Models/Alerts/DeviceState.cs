/*
 * Disabled is an alias of NOTHING, so both have the value 4 and compare equal.
 */
namespace AlreRia.Core.Api.Models.Alerts
{
    public enum DeviceState
    {
        OFF = 0,
        ON = 1,
        ON_NO_WIFI = 2,
        NO_SHOW = 3,
        NOTHING = 4,
        IDLE = 5,
        Disabled = NOTHING,
    }
}
