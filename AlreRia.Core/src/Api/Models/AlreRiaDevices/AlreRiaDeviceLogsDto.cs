/*
 * Holds one log entry reported by a device: its date, MAC address, version, IP and log text, plus
 * CPU, disk, flash, memory and WiFi readings.
 */
using System;
using AlreRia.Core.Api.Models;

namespace AlreRia.Core.Api.Models.AlreRiaDevices
{
    public class AlreRiaDeviceLogsDto
    {
        /// <summary>
        /// The id and the resource readings are typed object, so their numeric form is not fixed
        /// here and readers must convert them.
        /// </summary>
        public object AlreRiaDeviceLogId { get; set; }
		public DateTime Date { get; set; }
        public string MacAddress { get; set; }
        public object CpuUsage { get; set; }
        public object FreeDiskSpace { get; set; }
        public object FreeFlashSpace { get; set; }
        public object FreeMemory { get; set; }
        public string Version { get; set; }
        public string Logs { get; set; }
        public object WifiStrength { get; set; }
        public string Ip { get; set; }
    }
}
