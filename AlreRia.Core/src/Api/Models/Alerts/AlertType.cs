/*
 * Numbers alert levels with explicit values, from Minor at 0 up to Critical at 3.
 */
namespace AlreRia.Core.Api.Models.Alerts
{
    public enum AlertType
    {
        Minor = 0,
        Major = 1,
        High = 2,
        Critical = 3
    }
}
