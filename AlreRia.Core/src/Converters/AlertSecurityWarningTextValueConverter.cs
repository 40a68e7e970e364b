/*
 * Builds a warning headline by appending a fixed suffix to the alert type's enum name, for example
 * Critical Security Warning!
 */
using System;
using System.Globalization;
using AlreRia.Core.Api.Models.Alerts;

namespace AlreRia.Core.Converters
{
    public class AlertSecurityWarningTextValueConverter : MvvmCross.Platform.Converters.MvxValueConverter<AlertType, string>
    {
        protected override string Convert(AlertType value, Type targetType, object parameter, CultureInfo culture)
        {
            return $"{value.ToString()} Security Warning!";
        }
    }
}
