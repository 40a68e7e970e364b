/*
 * Holds email, password and remember-me values as bindable properties that notify views through
 * SetProperty when they change.
 */
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.Data
{
    public class LoginData : MvxNotifyPropertyChanged, ILoginData
    {
        /// <summary>
        /// Email and password start as empty strings rather than null, and RememberMe starts false.
        /// </summary>
        private string _email = string.Empty;
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value, propertyName: nameof(Email));
        }

        private string _password = string.Empty;
        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value, propertyName: nameof(Password));
        }

        private bool _rememberMe;
        public bool RememberMe
        {
            get => _rememberMe;
            set => SetProperty(ref _rememberMe, value, propertyName: nameof(RememberMe));
        }
    }
}
