/*
 * Looks up a localized string for a binding, ignoring the bound value; the converter parameter is
 * the key into the Strings resources.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;
using System.Resources;
using System.Text;
using AlreRia.Core.Localization;

namespace AlreRia.Core.Converters
{
    public class StringResourceConverter : IMvxValueConverter
    {
        private readonly ResourceManager Manager = new ResourceManager(typeof(Strings));

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be a string. The lookup uses the current UI culture, not the
            // culture argument, and a missing key returns null.
            return Manager.GetString((string)parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; binding back to the source throws.
            throw new NotSupportedException();
        }
    }
}
