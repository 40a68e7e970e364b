/*
 * Explicit values 0 to 3 keep each alert state's integer fixed even if the members are reordered.
 */
namespace AlreRia.Core.Api.Models.Alerts
{
    public enum AlertStatus
    {
        Open = 0,
        Solve = 1,
        Ignore = 2,
        Archive = 3
    }
}
