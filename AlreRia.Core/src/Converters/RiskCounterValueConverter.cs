/*
 * Formats an integer count as a display label.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace AlreRia.Core.Converters
{
    public class RiskCounterValueConverter : MvxValueConverter<int, string>
    {
        protected override string Convert(int value, Type targetType, object parameter, CultureInfo culture)
        {
            // The label already ends with a space and the format adds another, so 5 yields "Count:
            // 5" with two spaces.
            return string.Format(
                "{0} {1}",
                "Count: ",
                value.ToString());
        }
    }
}
