/*
 * Describes a device vendor: id, name, packet and research settings, a device count, filter fields
 * and its default device type.
 */
namespace AlreRia.Core.Api.Models
{
    public class Vendor
    {
        public const string UNKNOWN_VENDOR = "Other";
        public int VendorId { get; set; }
        public string Name { get; set; }
        public string CreatedAt { get; set; }
        public bool AllowPackets { get; set; }
        public bool AllowToResearch { get; set; }
        /// <summary>
        /// The research price and end are kept as text, not as numbers or dates.
        /// </summary>
        public string PriceOfResearch { get; set; }
        public string ResearchUntil { get; set; }
        public string ResearchDeviceId { get; set; }
        public string ProfileIpfsUrl { get; set; }
        public int DevicesNumber { get; set; }
        public bool IsManageable { get; set; }
        public string FilterType { get; set; }
        public string FilterTypeName { get; set; }
        public DeviceType DeviceType { get; set; }
    }
}
