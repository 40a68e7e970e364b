/*
 * Turns a subscription into a validity label for display.
 */
using AlreRia.Core.Api.Models.Subscription;
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;

namespace AlreRia.Core.Converters
{
    public class SubscriptionStatusValidationTextValueConverter : MvxValueConverter<SubscriptionDto, string>
    {
        protected override string Convert(SubscriptionDto value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only null counts as invalid; any non-null subscription reads "Valid" whatever its
            // contents.
            if (value != null)
                return "Valid";

            return "Not Valid";
        }
    }
}
