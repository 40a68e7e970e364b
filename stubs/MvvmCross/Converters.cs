// Stand-in for MvvmCross 5's value converters and colours (MvvmCross.Platform.Converters,
// MvvmCross.Platform.UI, MvvmCross.Plugins.Color); written for this app's calls, not the real
// library.
using System;
using System.Globalization;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.UI;

namespace MvvmCross.Platform.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value is TFrom from ? from : default(TFrom), targetType, parameter, culture);
        }

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This stub always throws and offers no typed ConvertBack to override, unlike
            // MvvmCross, where this method calls an overridable typed ConvertBack.
            throw new NotSupportedException();
        }
    }
}

namespace MvvmCross.Platform.UI
{
    public class MvxColor
    {
        public MvxColor(int red, int green, int blue, int alpha = 255)
        {
            R = red;
            G = green;
            B = blue;
            A = alpha;
        }

        public int R { get; }
        public int G { get; }
        public int B { get; }
        public int A { get; }
        public int ARGB => (A << 24) | (R << 16) | (G << 8) | B;
    }
}

namespace MvvmCross.Plugins.Color
{
    public abstract class MvxColorValueConverter<T> : MvxValueConverter<T, MvxColor>
    {
        protected override MvxColor Convert(T value, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(value, parameter, culture);
        }

        protected abstract MvxColor Convert(T value, object parameter, CultureInfo culture);
    }
}
