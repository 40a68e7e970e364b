/*
 * Describes a device category: its id, name, an IP, a manageable flag and a packet-rate limit kept
 * as text.
 */
namespace AlreRia.Core.Api.Models
{
    public class DeviceType
    {
        public int DeviceTypeId { get; set; }
        public string Name { get; set; }
        public string Ip { get; set; }
        public bool IsManageable { get; set; }
        public string MaxPacketsPerMinute { get; set; }
    }
}
