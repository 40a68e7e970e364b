/*
 * Drives the email sign-in screen and the password reset flow that shares its Email and Password
 * fields. LoginEmail validates the fields and copies them into the injected ILoginData. It then
 * calls the login API; on success it stores the token and the first-start flag, runs
 * HandleLoginAsync and closes the view through Close and CloseView. The reset flow has two steps:
 * GetCode asks the API to mail a code and then invokes OnCode, and SendNewPassword later sends
 * Email, Password and the Code the view has set. The view assigns the ShowSpinner, OnCode and
 * CloseView callbacks.
 */
using System;
using MvvmCross.Core.ViewModels;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Common;
using Plugin.Connectivity.Abstractions;
using System.Windows.Input;

namespace AlreRia.Core.ViewModels
{
    public class LoginWithEmailViewModel : LoginBasePageViewModel
    {
        #region Services

        /// <summary>
        /// Shared login payload; LoginEmail overwrites its Email and Password on every attempt that
        /// passes validation.
        /// </summary>
        private readonly ILoginData _loginData;

        private readonly IKeyValueStorageService _keyValueStorageService;

        private readonly ILocalizationService _localizationService;

        private readonly ILogglyService _logglyService;

        #endregion

        /// <summary>
        /// Created once in the constructor and passed with every input message shown by
        /// ShowInputMessage.
        /// </summary>
        private WifiMonitorData _userData;

        public Action OnCode;

        /// <summary>
        /// Invoked when the view is closed
        /// </summary>
        public Action CloseView;

        public ICommand CloseCommand => new MvxCommand(this.BackToMenu);

        public ICommand LoginEmailCommand => new MvxCommand(this.LoginEmail);

        public ICommand SignUpCommand => new MvxCommand(this.SignUp);

        public Action<bool> ShowSpinner;

        private bool _showButton;
        public bool ShowButton
        {
            get => this._showButton;

            set => this.SetProperty(ref this._showButton, value);
        }

        /// <summary>
        /// Plain field rather than a notifying property; the view must write it before
        /// SendNewPassword, which rejects null or empty values.
        /// </summary>
        public string Code;

        private string _email;
        public string Email
        {
            get => this._email;

            set
            {
                // SetProperty runs first so CheckVisibilityButton reads the new value; the
                // Password setter follows the same order.
                this.SetProperty(ref this._email, value);
                this.CheckVisibilityButton();
            }
        }

        private string _password;
        public string Password
        {
            get => this._password;

            set
            {
                this.SetProperty(ref this._password, value);
                this.CheckVisibilityButton();
            }
        }

        /// <summary>
        /// Re-entry guard that is true only while the login request is awaited, so repeated
        /// LoginEmail commands return at once instead of sending a second request.
        /// </summary>
        private bool _isload = false;

        /// <summary>
        /// Closes this view model, notifies the view through CloseView and then navigates to the
        /// main login page, in that order.
        /// </summary>
        public void ReturnToLogin()
        {
            Close(this);
            this.CloseView?.Invoke();
            ShowViewModel<LoginPageViewModel>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoginWithEmailViewModel"/> class.
        /// </summary>
        /// <param name="loginData">Login data.</param>
        /// <param name="loadingService">Loading service.</param>
        /// <param name="messageService">Message service.</param>
        /// <param name="apiManager">Api manager.</param>
        /// <param name="keyValueStorageService">Key value storage service.</param>
        /// <param name="accountInfoData">Account info data</param>
        public LoginWithEmailViewModel(
            ILoginData loginData,
            ILoadingService loadingService,
            IMessageService messageService,
            IApiManager apiManager,
            IKeyValueStorageService keyValueStorageService,
            ILocalizationService localizationService,
            ILogglyService logglyService,
            ILogService logService,
            IAccountInfoData accountInfoData,
            IPushNotificationService pushNotificationService,
            IMixpanelService mixpanelService)
            : base(logService, messageService, loadingService, apiManager, accountInfoData, pushNotificationService, mixpanelService)
        {
            this._loginData = loginData;
            this._keyValueStorageService = keyValueStorageService;
            this._localizationService = localizationService;
            this._logglyService = logglyService;
            this._userData = new WifiMonitorData();
        }

        public async void GetCode(string email)
        {
            // Checked before the reset request, so an empty Email sends nothing.
            if (string.IsNullOrEmpty(this.Email))
            {
                string message = this._localizationService.GetValue("Email_is_empty");
                await this._messageService.ShowMessageAsync(string.Empty, message, false);
                return;
            }
            // The request is sent for the email argument; on failure the server's message is shown
            // as is under a localized error title.
            this.ShowSpinner?.Invoke(true);
            var response = await this.ApiService.ResetPassword(email);
            this.ShowSpinner?.Invoke(false);
            if (response.IsSuccessful)
            {
                string message = this._localizationService.GetValue("Code_has_been_sent_to_your_email");
                await this._messageService.ShowMessageAsync(string.Empty, message, true);
                // OnCode runs only after the success message has been awaited.
                this.OnCode?.Invoke();
            }
            else
            {
                await this._messageService.ShowMessageAsync(this._localizationService.GetValue(RequestResponse.ERROR),
                                                            response.Message, false);
            }
        }

        public void ShowInputMessage(string message)
        {
            // Offers only an OK button with an empty action; the second button slot is null.
            this._messageService.ShowInputMessage(
                            string.Empty,
                            message,
                            new MessageButtonData(this._localizationService.GetValue(OK), () => { }),
                            null,
                            this._userData);
        }

        public async void SendNewPassword()
        {
            if (string.IsNullOrEmpty(this.Code))
            {
                string message = this._localizationService.GetValue("Code_is_empty");
                await this._messageService.ShowMessageAsync(string.Empty, message, false);
                return;
            }

            // Password must be non-empty and at least 6 characters: "abc12" (5 characters) is
            // rejected here, while "abc123" goes on to the request.
            if (string.IsNullOrEmpty(this.Password))
            {
                string message = this._localizationService.GetValue("Password_is_empty");
                await this._messageService.ShowMessageAsync(string.Empty, message, false);
                return;
            }
            else if (this.Password.Length < 6)
            {
                string message = this._localizationService.GetValue("Password_must_be_more");
                await this._messageService.ShowMessageAsync(string.Empty, message, false);
                return;
            }

            this.ShowSpinner?.Invoke(true);
            // Email, Password and Code are all read from this view model's current state at the
            // time of the call.
            var response = await this.ApiService.SetNewPassword(this.Email, this.Password, this.Code);
            this.ShowSpinner?.Invoke(false);

            if (response.IsSuccessful)
            {
                string message = this._localizationService.GetValue("Your_password_was_successfully_changed");
                await this._messageService.ShowMessageAsync(string.Empty, message, true);
            }
            else
            {
                string message = this._localizationService.GetValue("Your_password_has_not_been_changed");
                await this._messageService.ShowMessageAsync(this._localizationService.GetValue(RequestResponse.ERROR),
                                                            message, false);
            }
        }

        private async void LoginEmail()
        {
            // Checked outside the try, so a blocked repeat call does not reach the finally block.
            if (this._isload)
            {
                return;
            }

            try
            {
                string title = this._localizationService.GetValue("Oopps");
                // Whitespace-only input counts as empty here, unlike the IsNullOrEmpty checks used
                // by ShowButton and the reset flow.
                if (string.IsNullOrWhiteSpace(this.Email) || string.IsNullOrWhiteSpace(this.Password))
                {
                    string message = this._localizationService.GetValue("Please_fill_the_fields");
                    await this._messageService.ShowMessageAsync(title, message);
                    return;
                }

                this._loginData.Email = this.Email;
                this._loginData.Password = this.Password;

                // The stored token's value object is cleared before the request and gets the new
                // token only on success, so a failed or thrown login leaves it empty.
                var tokenData = this._keyValueStorageService.GetValue(Constants.TOKEN);
                tokenData.Value = string.Empty;

                // The offline return happens after the credentials are copied and the token is
                // cleared, and before the guard is set.
                if (!this.IsConnected())
                {
                    return;
                }

                this._isload = true;

                this.ShowSpinner?.Invoke(true);

                StartTimeTracker();
                var response = await this.ApiService.Login(this._loginData);

                this.ShowSpinner?.Invoke(false);
                // The guard and spinner are reset before the response is examined, so a failed
                // login can be retried.
                this._isload = false;

                // Missing data counts as failure even when IsSuccessful is true; the server
                // message is logged and shown as is.
                if (!response.IsSuccessful || response.Data == null)
                {
                    this._logService.Login(false, this._loginData.Email, string.Empty, response.Message);
                    string message = response.Message;
                    await this._messageService.ShowMessageAsync(title, message);
                }
                else
                {
                    // Success stores the first-start flag as "false" and the token, both on the
                    // value object and through Set, before HandleLoginAsync runs.
                    this._keyValueStorageService.Set("false", Constants.IS_FIRST_START);
                    tokenData.Value = response.Data.Token;
                    this._keyValueStorageService.Set(response.Data.Token, Constants.TOKEN);

                    this._logService.Login(true, this._loginData.Email, string.Empty, "");

                    await this.HandleLoginAsync();

                    // Close and CloseView run only after HandleLoginAsync completes, and the time
                    // tracker is stopped only on this path.
                    Close(this);
                    this.CloseView?.Invoke();
                    this.StopTimeTracker("LoginWithEmailViewT");
                }
            }
            catch (Exception ex)
            {
                // Exceptions undo the spinner and the guard, as the normal path does, then log the
                // failure with the entered email.
                this.ShowSpinner?.Invoke(false);
                this._isload = false;
                this.ExceptionHandling($"Login failed for user {this._loginData.Email}", ex);
            }
            finally
            {
                // Runs after every attempt that gets past the guard, including early returns. An
                // empty "Rate" entry gets today's day of the year (1 February gives "32");
                // otherwise the existing value is written back unchanged.
                var ratedData = this._keyValueStorageService.GetValue("Rate");

                if (string.IsNullOrEmpty(ratedData.Value))
                {
                    this._keyValueStorageService.Set(DateTime.Now.Date.DayOfYear.ToString(), "Rate");
                }
                else
                {
                    this._keyValueStorageService.Set(ratedData.Value, "Rate");
                }
            }
        }

        private void CheckVisibilityButton()
        {
            this.ShowButton = !string.IsNullOrEmpty(this.Email) && !string.IsNullOrEmpty(this.Password);
        }

        private void SignUp()
        {
            ShowViewModel<SignUpViewModel>();
        }

        private void ResetPassword()
        {
            ShowViewModel<ResetPasswordViewModel>();
        }
    }
}
