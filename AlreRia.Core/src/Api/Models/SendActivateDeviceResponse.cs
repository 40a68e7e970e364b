/*
 * Response to a device activation, adding the device record's fields to the inherited error,
 * message and code fields.
 */
using System;
namespace AlreRia.Core.Api.Models
{
    public class SendActivateDeviceResponse : BaseResponse
    {
        public int AlreRiaDeviceId { get; set; }
        public string MacAddress2 { get; set; }
        public string WifiName { get; set; }
        public string WifiPassword { get; set; }
        /// <summary>
        /// Many fields here are typed object, CreatedtAt is a string and State an int, unlike the
        /// typed fields of AlreRiaDeviceDto, so readers must convert them.
        /// </summary>
        public object Command { get; set; }
        public object ActivatedAt { get; set; }
        public string MacAddress { get; set; }
        public string Name { get; set; }
        public string CreatedtAt { get; set; }
        public object LastPacketAt { get; set; }
        public object BuildingId { get; set; }
        public object SerialNumber { get; set; }
        public object Version { get; set; }
        public object Os { get; set; }
        public object Building { get; set; }
        public int State { get; set; }
        public object Vendor { get; set; }
    }
}
