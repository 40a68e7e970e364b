/*
 * Lists numeric device-type codes as constants and maps a type id to a short display name through
 * PairIdName, which Name reuses.
 */
namespace AlreRia.Core.Api.Models
{
    public class DeviceTypes
    {
        /// <summary>
        /// The codes are short constants, compared against int ids through implicit widening.
        /// </summary>
        public const short DEVICE_TYPE_UNKNOWN      = 0;
        public const short DEVICE_TYPE_IOT          = 1;
        public const short DEVICE_TYPE_AKITA        = 2;
        public const short DEVICE_TYPE_PRINTER      = 3;
        public const short DEVICE_TYPE_VIDEO        = 4;
        public const short DEVICE_TYPE_WORKSTATION  = 5;
        public const short DEVICE_TYPE_LAPTOP       = 6;
        public const short DEVICE_TYPE_TABLET       = 7;
        public const short DEVICE_TYPE_PHONE        = 8;
        public const short DEVICE_TYPE_TV           = 9;
        public const short DEVICE_TYPE_NETWORKING   = 10;
        public const short DEVICE_TYPE_NAS          = 11;
        public const short DEVICE_TYPE_MULTIMEDIA   = 12;

        public int DeviceTypeId { get; set; }

        /// <summary>
        /// Only code 2 (DEVICE_TYPE_AKITA) maps to "Akita"; every other id, listed or not, maps to
        /// "Device"; for example 8 gives "Device".
        /// </summary>
        public static string PairIdName(int deviceTypeId) {
            return (deviceTypeId == DEVICE_TYPE_AKITA) ? "Akita" : "Device";
        }

        /// <summary>
        /// Computed from DeviceTypeId on each read and cannot be assigned.
        /// </summary>
        public string Name => PairIdName(DeviceTypeId);

        public string Ip { get; set; }
    }
}
