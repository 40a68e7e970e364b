/*
 * Backs the user profile screen. Start logs the screen opening, records an analytics event and
 * fills the version, user name and image properties that the view binds to. Commands open other
 * screens; two of them first check the connection. Logout calls the API, unregisters push
 * notifications, resets the account data and opens the login screen. Its finally block clears
 * key-value storage except the "Rate" entry and fires the global logout callback. The view
 * supplies the ClearCach and ShowSpinner callbacks, and every call to them is null-conditional.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.ViewModels
{
    public class UserProfileViewModel : BaseViewModel
    {
        private readonly ILocalizationService _localizationService;
        private readonly IVersionService _versionService;
        private readonly ILogglyService _logglyService;
        private readonly IApiManager _apiManager;
        private readonly IKeyValueStorageService _keyValueStorageService;
        private readonly IPushNotificationService _pushNotificationService;

        private string _userName = string.Empty;
        private string _image;
        private string _appVersion = string.Empty;

        /// <summary>
        /// Set by the view; when either is left null, the `?.Invoke` calls here skip it.
        /// </summary>
        public Action ClearCach;
        public Action<bool> ShowSpinner;

        public IAccountInfoData AccountInfoData { get; set; }

        /// <summary>
        /// Each read of a command property builds a new MvxCommand, so two bindings get separate
        /// instances wrapping the same method.
        /// </summary>
        public ICommand CloseCommand
        {
            get { return new MvxCommand(BackToMenu); }
        }
        public ICommand OpenChangeUserDataViewCommand
        {
            get { return new MvxCommand(OpenChangeUserDataView); }
        }
        public ICommand OpenServiceProvidersCommand
        {
            get { return new MvxCommand(OpenServiceProviders); }
        }
        public ICommand OpenSubscriptionInfoCommand
        {
            get { return new MvxCommand(OpenSubscriptionInfo); }
        }

        public ICommand LogoutCommand
        {
            get { return new MvxCommand(Logout); }
        }

        public string Image
        {
            get { return _image; }
            set { SetProperty(ref _image, value); }
        }

        public string UserName
        {
            get { return _userName; }
            set { SetProperty(ref _userName, value); }
        }

        public string AppVersion
        {
            get { return _appVersion; }
            set { SetProperty(ref _appVersion, value, APP_VERSION); }
        }

        public UserProfileViewModel(ILocalizationService localizationService, IAccountInfoData accountInfoData,
            IVersionService versionService, ILogglyService logglyService, ILogService logService,
            ILoadingService loadingService, IApiManager apiManager,
            IKeyValueStorageService keyValueStorageService, 
            IMessageService messageService, IPushNotificationService pushNotificationService, IMixpanelService mixpanelService ) : base(logService, messageService, loadingService, mixpanelService)
        {
            _localizationService = localizationService;
            // If the injected object is not the concrete AccountInfoData type, the `as` cast gives
            // null. InitializeFields then throws inside Start's try, and the catch passes the
            // exception to ExceptionHandling.
            AccountInfoData = accountInfoData as AccountInfoData;
            _versionService = versionService;
            _logglyService = logglyService;
            _apiManager = apiManager;
            _keyValueStorageService = keyValueStorageService;
            _pushNotificationService = pushNotificationService;
        }

        public override void Start()
        {
            try
            {
                // The screen opening is logged before base.Start runs.
                _logService.OpenScreen("User profile", null, AccountInfoData);
                base.Start();

                _mixpanelService.Track("UserProfileView", new System.Collections.Generic.Dictionary<string, string>() { { "UserProfileViewModel", "Start" } });

                InitializeFields();
            }
            catch (Exception ex)
            {
                ExceptionHandling("Failed to start ServiceProviderInConnectDeviceViewModel", ex);
            }
        }

        public void InitializeFields()
        {
            // The label and the package name both come from the localization service. For example,
            // a label "Version" and current version "2.3" give "Version: 2.3", and test builds
            // append "(DEV)" to give "Version: 2.3(DEV)".
            AppVersion = string.Format("{0}: {1}",_localizationService.
                GetValue(APP_VERSION), _versionService.GetCurrentAppVersion(_localizationService.GetValue(PACKAGE_NAME)));

            if (Constants.TestBuild)
            {
                AppVersion += "(DEV)";
            }

            // A null Name or Email is concatenated as an empty string, so this line still produces
            // text such as " ()".
            UserName = AccountInfoData.Name +" ("+ AccountInfoData.Email + ")";

            if (!String.IsNullOrEmpty(AccountInfoData.Image))
            {
                Image = AccountInfoData.Image;
            }
            else
            {
                // The fallback takes the stored "photo" value even when it is empty. The missing
                // API image is logged on every pass through this branch.
                Image = _keyValueStorageService.GetValue("photo").Value;
                FailImageURLfromApiToLog();
            }
        }

        public void SavePushState()
        {
            // Sends whatever AllowNotification currently holds on the account data.
            _apiManager.SendNotifyState(AccountInfoData.AllowNotification);
        }

        private void OpenChangeUserDataView()
        {
            // Navigation is skipped whenever IsConnected returns false.
            if (!IsConnected(true)) return;

            ShowViewModel<ChangeAccountInfoViewModel>();
        }

        private void OpenServiceProviders()
        {
            if (!IsConnected(true)) return;

            ShowViewModel<ServiceProvidersViewModel>();
        }

        private void OpenSubscriptionInfo()
        {
            // Unlike the two navigations above, this one opens without a connection check.
            ShowViewModel<AboutAkitaViewModel>();
        }

        private async void Logout()
        {
            // Checked before the try, so with no connection nothing is cleared and the user stays
            // signed in.
            if (!IsConnected(true)) return;
            try
            {
                ShowSpinner?.Invoke(true);
                // The spinner is shown only for the duration of this awaited API call.
                var response = await _apiManager.Logout();
                ShowSpinner?.Invoke(false);
                _mixpanelService.Track("UserProfileView", new System.Collections.Generic.Dictionary<string, string>() { { "Logout", response.IsSuccessful.ToString() } });
                // A failed response is logged and shown to the user, but execution carries on. The
                // local sign-out below happens whatever the server returned.
                if (!response.IsSuccessful)
                {
                    FailResponseToLog(response);
                    await _messageService.ShowMessageAsync(_localizationService.GetValue("RequestFailed"), _localizationService.GetValue("Error"), false);
                }

                var dictionary = new System.Collections.Generic.Dictionary<string, string>()
                {
                    {"User name",AccountInfoData.Name},
                    {"AppVersion",Constants.CurrentAppVersion}
                };
                _logService.SendCustomEvent("Event: LogOut", dictionary);

                // Unregister runs on a thread-pool thread and is awaited, so it finishes before
                // the account data is reset.
                await Task.Run(() => { _pushNotificationService.Unregister(); });

                // Steps run in this order: reset the account data, close this screen, invoke the
                // global close and cache-clear callbacks, then show the login screen.
                AccountInfoData = new AccountInfoData();
                Close(this);
                Constants.CloseApp?.Invoke();
                ClearCach?.Invoke();
                ShowViewModel<LoginPageViewModel>();
            }
            catch (Exception ex)
            {
                ExceptionHandling("Failed to Logout", ex);
            }
            finally
            {
                // The "Rate" value is read before LogOut clears storage and is written back
                // afterwards, so it survives sign-out. An empty value is not restored.
                var rateKey = _keyValueStorageService.GetValue("Rate");
                _keyValueStorageService.LogOut();
                if (!string.IsNullOrEmpty(rateKey.Value))
                {
                    _keyValueStorageService.Set(rateKey.Value, "Rate");
                }
 
                // Runs after storage is cleared, on success and failure alike.
                Constants.Logout?.Invoke();
                // On the success path Close(this) has already run in the try, so it is called a
                // second time here.
                Close(this);
            }
        }

        /// <summary>
        /// The response is recorded through its ToString output, together with the user name and
        /// app version.
        /// </summary>
        private void FailResponseToLog(Api.Models.ApiResponse<object> response)
        {
            var dictionaryForLog = new System.Collections.Generic.Dictionary<string, string>()
            {
                {USER_NAME,AccountInfoData.Name},
                {RESPONSE, response.ToString()},
                {APP_VERSION, Constants.CurrentAppVersion}
            };
            _logService.SendCustomEvent("Error: Failed to Logout request", dictionaryForLog);
        }

        /// <summary>
        /// Uses the USER key for the name, whereas the logout failure log uses USER_NAME.
        /// </summary>
        private void FailImageURLfromApiToLog()
        {
            var dictionaryForLog = new System.Collections.Generic.Dictionary<string, string>()
            {
                {USER,AccountInfoData.Name},
                {ERROR,"Profile Image is Empty"},
                {APP_VERSION,Constants.CurrentAppVersion}
            };
            _logService.SendCustomEvent("Event: ImageUrl from API is null", dictionaryForLog);
        }
    }
}
