/*
 * Lets a signed-in user change their username and sends the change to the backend. Start copies
 * the stored name from AccountInfoData into UserName, the bound value the view edits. SaveUserName
 * sends that value through the API manager. On success it writes the name returned by the server
 * back into AccountInfoData and raises AccountInfoChanged. On failure it resets UserName to the
 * stored name, so AccountInfoData.Name holds the committed value and UserName holds the draft. The
 * view sets ShowSpinner, which is called around the request.
 */
namespace AlreRia.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;

    using AlreRia.Core.Api;
    using AlreRia.Core.Api.Common;
    using AlreRia.Core.Api.Models;
    using AlreRia.Core.Data;
    using AlreRia.Core.Services;

    using MvvmCross.Core.ViewModels;

    public class ChangeAccountInfoViewModel : BaseViewModel
    {

        private readonly IApiManager _apiManager;

        private readonly ILocalizationService _localizationService;

        private readonly ILogglyService _logglyService;

        /// <summary>
        /// Contain value of user name
        /// </summary>
        private string _userName;

        private bool _enableUsernameButton;

        /// <summary>
        /// Set by the view and invoked with true before the profile request and with false once it
        /// returns; the null-conditional calls make it optional.
        /// </summary>
        public Action<bool> ShowSpinner;

        /// <summary>
        /// Raised with true only after a successful save, by which time AccountInfoData already
        /// holds the new name.
        /// </summary>
        public event AccountInfoChangedEventHandler AccountInfoChanged;

        public IAccountInfoData AccountInfoData { get; set; }

        /// <summary>
        /// Each read of these command properties builds a new MvxCommand bound to the matching
        /// method.
        /// </summary>
        public ICommand CloseCommand => new MvxCommand(this.BackToMenu);

        public ICommand ShowPasswordCommand => new MvxCommand(this.ShowPassword);

        public ICommand SaveUserNameCommand => new MvxCommand(this.SaveUserName);

        public string UserName
        {
            get => this._userName;

            set => this.SetProperty(ref this._userName, value);
        }

        public bool EnableUsernameButton
        {
            get => this._enableUsernameButton;

            set => this.SetProperty(ref this._enableUsernameButton, value);
        }

        public bool IsShowPassword = true;

        public ChangeAccountInfoViewModel(
            ILoadingService loadingService,
            IMessageService messageService,
            IApiManager apiManager,
            ILocalizationService localizationService,
            IAccountInfoData accountInfoData,
            ILogglyService logglyService,
            ILogService logService,
            IMixpanelService mixpanelService)
            : base(logService, messageService, loadingService, mixpanelService)
        {
            this._localizationService = localizationService;
            this._logglyService = logglyService;
            this._apiManager = apiManager;
            // The as-cast keeps the injected object only when it is an AccountInfoData; any other
            // implementation leaves the property null, and Start would then fail inside its try
            // and reach ExceptionHandling.
            this.AccountInfoData = accountInfoData as AccountInfoData;
        }

        /// <summary>
        /// Initialised data
        /// </summary>
        public override void Start()
        {
            try
            {
                base.Start();
                this._logService.OpenScreen("Change account info");
                // Seeds the editable name from stored data, so SaveUserName sees no change until
                // the user edits it.
                this.UserName = this.AccountInfoData.Name;

                this._mixpanelService.Track("ChangeAccountInfo", new Dictionary<string, string>
                {
                    {nameof(ChangeAccountInfoViewModel), nameof(this.Start)}
                });
            }
            catch (Exception ex)
            {
                this.ExceptionHandling("Failed to start ChangeAccountInfoViewModel", ex);
            }
        }

        /// <summary>
        /// Launch change user name process (on backend)
        /// </summary>
        public async void SaveUserName()
        {
            // An offline device or an unchanged name ends the save without a request; for example,
            // UserName "abc" with stored Name "abc" returns here.
            if (!this.IsConnected())
            {
                return;
            }

            if (this.UserName == this.AccountInfoData.Name)
            {
                return;
            }

            this.EnableUsernameButton = false;
            this.ShowSpinner?.Invoke(true);
            var response = await this._apiManager.UpdateUserProfile(this.UserName);
            this.ShowSpinner?.Invoke(false);

            // The success title and message are loaded first and replaced below when the request
            // failed or returned no data; status is passed to ShowMessageAsync as the success
            // flag.
            bool status = response.IsSuccessful;
            string title = this._localizationService.GetValue(RequestResponse.SUCCESS);

            string message = this._localizationService.GetValue("Your_username_was_successfully_changed");
            if (!status || response.Data == null)
            {
                // Reverting UserName discards the rejected edit, so the field shows the stored
                // name again.
                this.UserName = this.AccountInfoData.Name;
                this.FailResponseToLog(response, "update user profile");
                title = this._localizationService.GetValue(RequestResponse.REQUEST_FAILED);
                message = this._localizationService.GetValue(RequestResponse.ERROR);
            }
            else
            {
                // Stores the name from the response rather than the typed value, so the stored
                // name matches what the server returned.
                this.AccountInfoData.Name = response.Data.Name;
                this._mixpanelService.Track("ChangeAccountInfo", new Dictionary<string, string>
                {
                    {nameof(this.SaveUserName), this.AccountInfoData.Name}
                });
                this.AccountInfoChanged?.Invoke(true);
            }

            await this._messageService.ShowMessageAsync(title, message, status);
        }

        /// <summary>
        /// Shows the password.
        /// </summary>
        private void ShowPassword()
        {
            ShowViewModel<PasswordViewModel>();
        }

        /// <summary>
        /// Writes the response with attached information into loggly service
        /// </summary>
        private void FailResponseToLog<T>(ApiResponse<T> apiResponse, string requestName)
        {
            // Pairs the response text with the app version and hands both, together with the
            // request name, to the base overload.
            var dataForLog = new Dictionary<string, string>
            {
                { RequestResponse.RESPONSE, apiResponse.ToString() },
                { RequestResponse.APP_VERSION, Constants.CurrentAppVersion }
            };
            base.FailResponseToLog(dataForLog, requestName);
        }

        /// <summary>
        /// Checks the enable user name button.
        /// </summary>
        private void CheckEnableUsernameButton()
        {
            // True only while the edited name differs from the stored one; for example, stored
            // "abc" and edited "abcd" give true.
            this.EnableUsernameButton = this.UserName != this.AccountInfoData.Name;
        }
    }
}
