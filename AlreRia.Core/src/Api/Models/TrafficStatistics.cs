/*
 * Sum of packet sizes for one destination MAC address and IP.
 */
namespace AlreRia.Core.Api.Models
{
    public class TrafficStatistics
    {
        public string DestMacAddress { get; set; }
        public string DestIp { get; set; }
        public float PacketsSizeSum { get; set; }
    }
}
