/*
 * Groups traffic totals per destination for one MAC address over a window whose start and end are
 * kept as strings.
 */
namespace AlreRia.Core.Api.Models
{
    public class Bands
    {
        public TrafficStatistics[] TrafficStatistics { get; set; }
        public string MacAddress { get; set; }
        public string WindowStart { get; set; }
        public string WindowEnd { get; set; }
    }
}
