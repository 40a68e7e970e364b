/*
 * Describes a device on the network and also serves as a bindable list item. Its two commands
 * forward to the ClickDevice and RenameDevice callbacks, which the owner assigns, passing the
 * device itself. ActivatedStatus derives activation from the linked AlreRiaDevice's ActivatedAt
 * and writes the matching label into ActivatedStr on each read.
 */
using System;
using MvvmCross.Core.ViewModels;
using AlreRia.Core.Api.Models;
using System.Windows.Input;

namespace AlreRia.Core.Api.Models.Alerts
{
	public class DeviceDto 
	{
		/// <summary>
		/// Public delegate fields; while one is null its command runs but does nothing, because of
		/// the null-conditional invoke.
		/// </summary>
		public Action<DeviceDto> ClickDevice;
		
		public Action<DeviceDto> RenameDevice;

        public int? DeviceId { get; set; }
        public string MacAddress { get; set; }
        public string Name { get; set; }
        public DateTime? LastPacketAt { get; set; }
        public int? AlreRiaDeviceId { get; set; }
        public int? DeviceTypeId { get; set; }
        public string SerialNumber { get; set; }
        public string Version { get; set; }
        public string Os { get; set; }
		/// <summary>
		/// DeviceTypes here is the class holding type-code constants and a computed Name, not an
		/// enum.
		/// </summary>
		public DeviceTypes DeviceType { get; set; }
        public AlreRiaDeviceDto AlreRiaDevice { get; set; }
        public DeviceState State { get; set; }
        public int? AlertSeverity { get; set; }
        public string Ip { get; set; }
        public int? VendorId { get; set; }
        public Vendor Vendor { get; set; }
        public string MaxPacketsPerMinute { get; set; }
        public string Url { get; set; }
        public string Path { get; set; }
        public bool IsArchived { get; set; }
        public bool IsGateway { get; set; }
        public int? Interface { get; set; }
        public float Rating { get; set; }

        /// <summary>
        /// A device without an AlreRiaDevice counts as not activated.
        /// </summary>
        public DeviceActivatedStatus ActivatedStatus
		{
			get 
			{
				// When AlreRiaDevice is present but ActivatedAt is null, ToString gives an empty
				// string, which also leads to NotActivated.
				if (!String.IsNullOrEmpty(this.AlreRiaDevice?.ActivatedAt.ToString()))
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
			// Assigned values are discarded; the status is recomputed on every read.
			set
			{
				
			}
		}

		/// <summary>
		/// Updated only as a side effect of reading ActivatedStatus.
		/// </summary>
		public string ActivatedStr { get; set; }

		public string DeviceName { get; set; }

        /// <summary>
        /// Each read builds a new MvxCommand, so every get hands out a fresh instance.
        /// </summary>
        public ICommand CallServiceProviderCommand 
        {
			get 
			{
				return new MvxCommand(
					() => 
					{
						// Passes this device so the handler can tell which item raised the
						// command.
						ClickDevice?.Invoke(this);
					});
			}
        }

        public ICommand RenameIotCommand 
        {
			get 
			{
				return new MvxCommand(
					() => 
					{
						RenameDevice?.Invoke(this);
					});
			}
        }
	}
}
