/*
 * Backs a change-password screen. The view binds the three password fields, and the save command
 * checks them, calls the API manager and reports the outcome through the message service. Local
 * check failures and server errors both end in one dialog, whose title depends on the success
 * flag. On success it logs a custom event with the account email and raises SavedPassword. Start
 * logs the screen opening and tracks a Mixpanel event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.ViewModels
{
    public class PasswordViewModel : BaseViewModel
    {
        private readonly IApiManager _apiManager;
        private readonly ILocalizationService _localizationService;
        private readonly ILogglyService _logglyService;
        public event SavedPasswordEventHandler SavedPassword;

        public IAccountInfoData AccountInfoData { get; set; }
        /// <summary>
        /// An optional callback the view can set. It is invoked with true before the password API
        /// call and with false after it, and is skipped when unset.
        /// </summary>
        public Action<bool> ShowSpinner;

        public PasswordViewModel(ILoadingService loadingService,
            IMessageService messageService,
            IApiManager apiManager,
            ILocalizationService localizationService,
            IAccountInfoData accountInfoData,
            ILogglyService logglyService, ILogService logService, IMixpanelService mixpanelService)
            : base(logService, messageService, loadingService, mixpanelService)
        {
            _apiManager = apiManager;
            _localizationService = localizationService;

            // The `as` cast keeps the injected data only when it is an AccountInfoData instance
            // and leaves null otherwise. Its Email is read after a successful change.
            AccountInfoData = (accountInfoData as AccountInfoData);

            this._logglyService = logglyService;
        }

        public override void Start()
        {
            try
            {
                base.Start();

                _logService.OpenScreen("Password", null, null);

                var propertiesMixpanel = new Dictionary<string, string>();
                propertiesMixpanel.Add(nameof(PasswordViewModel), nameof(Start));
                _mixpanelService.Track("PasswordView", propertiesMixpanel);

            }
            catch (Exception ex)
            {
                ExceptionHandling("Failed to start ChangeAccountInfoViewModel", ex);
            }
        }

        public ICommand CloseCommand
        {
            // Each access builds a new command that wraps BackToMenu.
            get { return new MvxCommand(BackToMenu); }
        }

        private string _oldPassword;

        public string OldPassword
        {
            // Each getter returns "" for an unset field, so an untouched field and a cleared one
            // compare equal in SaveUserPassword.
            get { return _oldPassword ?? ""; }
            set
            {
                SetProperty(ref _oldPassword, value);
            }
        }

        private string _newPassword;

        public string NewPassword
        {
            get { return _newPassword ?? ""; }
            set
            {
                SetProperty(ref _newPassword, value);
            }
        }

        private string _confirmNewPassword;

        public string ConfirmNewPassword
        {
            get { return _confirmNewPassword ?? ""; }
            set
            {
                SetProperty(ref _confirmNewPassword, value);
            }
        }

        private bool _enablePasswordButton;
        public bool EnablePasswordButton
        {
            get { return _enablePasswordButton; }
            set
            {
                SetProperty(ref _enablePasswordButton, value);
            }
        }

        #region Commands

        public ICommand SaveUserPasswordCommand
        {
            get { return new MvxCommand(SaveUserPassword); }
        }

        /// <summary>
        /// Runs as async void from the command, so callers see the result only through the dialog
        /// and the SavedPassword event. It stops silently when IsConnected(true) fails.
        /// </summary>
        public async void SaveUserPassword()
        {
            if (!IsConnected(true))
                return;

            // Returns early only when both the new and the old password are empty. If either one
            // is filled, the checks below run.
            if (string.IsNullOrEmpty(NewPassword) && string.IsNullOrEmpty(OldPassword))
                return;

            string message = _localizationService.GetValue("Your_password_was_successfully_changed");
            bool success = true;

            // Example: new "abc" and confirm "abd" give the mismatch message and disable the
            // button, and no API call is made.
            if (ConfirmNewPassword != NewPassword)
            {
                EnablePasswordButton = false;
                message = _localizationService.GetValue("Confirmed_password_does_not_match");
                success = false;
            }
            else if (ConfirmNewPassword == OldPassword)
            {
                message = _localizationService.GetValue("The_new_password_is_the_same_as_the_old");
                success = false;
            }
            else
            {
                ShowSpinner?.Invoke(true);
                // The confirmed value is sent as the new password; at this point it equals
                // NewPassword.
                var result = await _apiManager.ChangeUserPassword(OldPassword, ConfirmNewPassword);
                ShowSpinner?.Invoke(false);

                var propertiesMixpanel = new Dictionary<string, string>();
                // Tracks the attempt with a masked value, so no password text goes to Mixpanel.
                propertiesMixpanel.Add(nameof(SaveUserPassword), "***");
                _mixpanelService.Track("PasswordView", propertiesMixpanel);

                if (!result.IsSuccessful)
                {
                    FailChangePasswordToLog(result);
                    // The server's own message becomes the dialog text.
                    message = result.Message;
                    success = false;
                }
                else
                {
                    var loggingProperties = new Dictionary<string, string>
                    {
                        {"User email", AccountInfoData.Email },
                        { Constants.Loggly.AppVersionKey, Constants.CurrentAppVersion },
                    };
                    _logService.SendCustomEvent("Event: Change user password", loggingProperties);

                    // The event is raised with true only after a successful change, before the
                    // dialog is awaited.
                    if (SavedPassword != null)
                        SavedPassword(true);
                }
            }
            // Every path that passes the early returns ends here, with exactly one dialog.
            await _messageService.ShowMessageAsync(GetTitle(success), message, success);
        }

        private void FailChangePasswordToLog(ApiResponse<object> apiResponse)
        {
            // The whole response is logged in its string form, together with the app version.
            var loggingProperties = new Dictionary<string, string>
            {
                { Constants.Loggly.ResponseKey, apiResponse.ToString() },
                { Constants.Loggly.AppVersionKey, Constants.CurrentAppVersion }
            };
            _logService.SendCustomEvent("Error: Failed to change user password request", loggingProperties);
        }
        #endregion

        private void CheckEnablePasswordButton()
        {
            // True only when all three fields are non-empty.
            EnablePasswordButton = !(string.IsNullOrEmpty(OldPassword) ||
                                 string.IsNullOrEmpty(NewPassword) ||
                                 string.IsNullOrEmpty(ConfirmNewPassword));
        }

        private string GetTitle(bool success)
        {
            // Failure titles use the Texts.OOPPS key and success titles the "SUCCESS" key.
            if (!success)
                return _localizationService.GetValue(Texts.OOPPS);
            return _localizationService.GetValue("SUCCESS");
        }
    }
}
