/*
 * Holds the alerts badge value as text rather than as a number.
 */
namespace AlreRia.Core.Data
{
    public interface IAlertsBadgeData
    {
        string BadgeValue { get; set; }
    }
}
