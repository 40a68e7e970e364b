/*
 * Maps an alert type to the upper-case risk label shown for it, with one fixed string for each
 * listed type.
 */
using System;
using System.Globalization;
using AlreRia.Core.Api.Models.Alerts;

namespace AlreRia.Core.Converters
{
    public class AlertRiskTextValueConverter : MvvmCross.Platform.Converters.MvxValueConverter<AlertType, string>
    {
        protected override string Convert(AlertType value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case AlertType.Minor: return "LOW RISK";
                case AlertType.Major: return "MID RISK";
                case AlertType.High: return "HIGHT RISK";
                case AlertType.Critical: return "CRITICAL";
                // Any value not matched above, including a number cast to the enum, yields
                // UNKNOWN.
                default: return "UNKNOWN";
            }
        }
    }
}
