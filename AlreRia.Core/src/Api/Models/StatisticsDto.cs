/*
 * Summary counts of alerts, new alerts, devices and AlreRia devices, as plain integers.
 */
namespace AlreRia.Core.Api.Models
{
    public class StatisticsDto
    {
        public int AlertsNumber { get; set; }
        public int NewAlertsNumber { get; set; }
        public int DevicesNumber { get; set; }
        public int AlreRiaDevicesNumber { get; set; }
    }

}
