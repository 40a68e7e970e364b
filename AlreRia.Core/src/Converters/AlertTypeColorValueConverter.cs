/*
 * Picks an RGB color for each alert type so bound views can tint alerts by severity.
 */
using System;
using System.Globalization;
using AlreRia.Core.Api.Models.Alerts;
using MvvmCross.Platform.UI;

namespace AlreRia.Core.Converters
{
    public class AlertTypeColorValueConverter : MvvmCross.Plugins.Color.MvxColorValueConverter<AlertType>
    {
        protected override MvxColor Convert(AlertType value, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case AlertType.Minor: return new MvxColor(101, 155, 225);
                case AlertType.Major: return new MvxColor(241, 196, 15);
                case AlertType.Critical: return new MvxColor(249, 86, 87);
                // High and any other unlisted type fall through to here, sharing the color that
                // AlertStatusColorValueConverter returns for every status.
                default: return new MvxColor(52, 122, 182);
            }
        }
    }
}
