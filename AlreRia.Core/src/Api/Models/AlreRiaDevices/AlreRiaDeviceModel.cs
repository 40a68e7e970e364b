/*
 * Wraps a device record for a list owned by AkitaDevicesViewModel, computing two header strings
 * once at construction. Its commands and ShowActivate hand the record back to the parent's methods
 * for activation, WiFi changes, IoT devices and logs.
 */
using System;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.ViewModels;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.Api.Models.AlreRiaDevices
{
    public class AlreRiaDeviceModel   
    {
        /// <summary>
        /// Must be non-null for any command or ShowActivate to run; the one-argument constructor
        /// leaves it null.
        /// </summary>
        private readonly AkitaDevicesViewModel _parent;

        public AlreRiaDeviceDto Dto { get; set; }

        public string HeaderBig { get; set; }

        public string HeaderSmall { get; set; }

        /// <summary>
        /// Each read returns a new command instance bound to ShowActivate.
        /// </summary>
        public ICommand ShowActivateCommand
        {
            get
            {
                return new MvxCommand(ShowActivate);
            }
        }

        public ICommand ChangeWifiParametersCommand
        {
			get
			{
				// Hands the wrapped record, not this model, to the parent.
				return new MvxCommand(() => { _parent.ChangeWifiParameters(this.Dto); });
			}
        }

        public ICommand IotDevicesCommand
        {
			get
			{
				return new MvxCommand(() => { _parent.IotDevices(this.Dto); });
			}
        }

        public ICommand GetDeviceLogsCommand
        {
			get
			{
				return new MvxCommand(() => { _parent.OpenDeviceLog(this.Dto); });
			}
        }

        public AlreRiaDeviceModel(AlreRiaDeviceDto dto, AkitaDevicesViewModel parent)
        {
            _parent = parent;
            Dto = dto;
			// Falls back from Name to Vendor to "Unknown", treating empty strings as missing; for
			// example Name "" and Vendor "X" give "X". A null dto throws here.
			HeaderBig = !String.IsNullOrEmpty(dto.Name) ? dto.Name : !String.IsNullOrEmpty(dto.Vendor) ? dto.Vendor : "Unknown";
			// Gives an empty string rather than null when the MAC address is missing.
			HeaderSmall = !String.IsNullOrEmpty(dto.MacAddress) ? dto.MacAddress : String.Empty;
        }

        public AlreRiaDeviceModel(AlreRiaDeviceDto dto) : this(dto, null)
        {
        }

        public void ShowActivate()
        {
            _parent.ShowAktivatedMessage(Dto);
        }
    }
}
