/*
 * Maps a device state to a bound color: OFF gets one fixed opaque color, while ON and every other
 * value share a second.
 */
using AlreRia.Core.Api.Models.Alerts;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.UI;
using MvvmCross.Plugins.Color;
using System;
using System.Globalization;

namespace AlreRia.Core.Converters
{
    public class DeviceStateColorValueConverter :
    MvxColorValueConverter<DeviceState>
    {
        protected override MvxColor Convert(DeviceState value, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case DeviceState.OFF:
                    // MvxColor takes red, green, blue and alpha, so alpha 0xff makes both colors
                    // fully opaque.
                    return new MvxColor(0xff, 0x85, 0x33, 0xff);
                case DeviceState.ON:
                // Any unlisted state falls through here and is colored the same as ON.
                default:
                    return new MvxColor(0x65, 0x9b, 0xe0, 0xff);
            }
        }
    }
}
