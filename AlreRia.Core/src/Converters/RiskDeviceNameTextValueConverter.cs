/*
 * Picks an alert's display name from the first non-empty of the device name, its vendor name and
 * its MAC address, else a serial-number label.
 */
using AlreRia.Core.Api.Models.Alerts;
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace AlreRia.Core.Converters
{
    public class RiskDeviceNameTextValueConverter : MvxValueConverter<AlertDto, string>
    {
        protected override string Convert(AlertDto value, Type targetType, object parameter, CultureInfo culture)
        {
            // With no Device, only the AlreRiaDevice name is tried before the serial number
            // fallback.
            if (value.Device == null)
            {
                if (!string.IsNullOrEmpty(value.AlreRiaDevice.Name))
                    return value.AlreRiaDevice.Name;
            }
            else
            {
                if (!string.IsNullOrEmpty(value.Device.Name))
                    return value.Device.Name;

                // Reached only when the device name is empty, and requires Device.Vendor to be
                // set.
                if (!string.IsNullOrEmpty(value.Device.Vendor.Name))
                    return value.Device.Vendor.Name;

                if (!string.IsNullOrEmpty(value.Device.MacAddress))
                    return value.Device.MacAddress;
            }

            // AlreRiaDevice must be non-null here. A serial number "123" gives "Akita:123".
            return "Akita:" + value.AlreRiaDevice.SerialNumber;
        }
    }
}
