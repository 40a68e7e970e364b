/*
 * Describes a monitored device with its network, building, WiFi and lifecycle fields. Its
 * ActivatedStatus getter derives activation from ActivatedAt alone and, while doing so, writes the
 * matching label into ActivatedStr, so the two stay in step only after a read.
 */
using System;
using AlreRia.Core.Api.Models;
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.Api.Models.Alerts
{
	public class AlreRiaDeviceDto 
	{
        public int? AlreRiaDeviceId { get; set; }
        public string MacAddress { get; set; }
        public string MacAddress2 { get; set; }
        public string Name { get; set; }
        public DateTime? LastPacketAt { get; set; }
        public int? BuildingId { get; set; }
        public string SerialNumber { get; set; }
        public string Version { get; set; }
        public string Os { get; set; }
        public BuildingDto Building { get; set; }
        public DeviceState State { get; set; }
        public string Vendor { get; set; }
        public string Command { get; set; }
        public string WifiName { get; set; }
        public string WifiPassword { get; set; }
        public string WiFiBssid { get; set; }
        public string Location { get; set; }
        public DateTime? CreatedtAt { get; set; }
        public DateTime? ActivatedAt { get; set; }
        public bool? NewUser { get; set; }
        public bool? IsWiFiFailed { get; set; }
        public DateTime? LastStateOffAt { get; set; }
        public string PublicIP { get; set; }
        /// <summary>
        /// Assigned values are discarded; every read recomputes the status.
        /// </summary>
        public DeviceActivatedStatus ActivatedStatus
		{
			get 
			{
				// ToString on a nullable DateTime without a value gives an empty string, so a null
				// ActivatedAt yields NotActivated and any set date yields Activated.
				if (!String.IsNullOrEmpty(this.ActivatedAt.ToString()))
				{
					ActivatedStr = "Activated";
					return DeviceActivatedStatus.Activated;
				}
				else
				{
					ActivatedStr = "Not Activated";
					return DeviceActivatedStatus.NotActivated;
				}
			}
			set
			{
				
			}
		}

		/// <summary>
		/// Updated only when ActivatedStatus is read; before that it holds whatever was assigned,
		/// or null.
		/// </summary>
		public string ActivatedStr { get; set; }
	}
}
