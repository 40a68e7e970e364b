/*
 * Returns the same RGB color, 52, 122, 182, for every alert status; neither the status value nor
 * the parameter is read.
 */
using System;
using System.Globalization;
using AlreRia.Core.Api.Models.Alerts;
using MvvmCross.Platform.UI;

namespace AlreRia.Core.Converters
{
    public class AlertStatusColorValueConverter : MvvmCross.Plugins.Color.MvxColorValueConverter<AlertStatus>
    {
        protected override MvxColor Convert(AlertStatus value, object parameter, CultureInfo culture)
        {
            return new MvxColor(52, 122, 182);
        }
    }
}
