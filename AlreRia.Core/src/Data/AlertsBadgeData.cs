/*
 * Holds the alert badge text as a bindable property that starts as an empty string and notifies on
 * change.
 */
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.Data
{
    public class AlertsBadgeData : MvxNotifyPropertyChanged, IAlertsBadgeData
    {
        private string _badgeValue = string.Empty;
        public string BadgeValue
        {
            get => _badgeValue;
            set => SetProperty(ref _badgeValue, value, nameof(BadgeValue));
        }
    }
}
