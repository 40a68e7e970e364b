/*
 * Backs the subscription screen. On the first Start, it loads subscription plans and the account's
 * active subscription from IApiManager, and tells the view through the OnSubscription action when
 * either one arrives. A "Plan" navigation parameter makes the view's BuySubscription callback fire
 * as soon as plans load, so a purchase can begin without further input. The view reports purchase
 * results through SendSubscription, which posts them to the API and tracks them. OnSubscription
 * and ShowSpinner are called null-conditionally, but BuySubscription is invoked directly, so it
 * has to be assigned whenever a plan parameter is passed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.ServiceProviders;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.ViewModels
{
    public class ServiceProvidersViewModel : BaseViewModel
    {
        /// <summary>
        /// Reset to false on every Start and set true once plans arrive.
        /// </summary>
        private bool _isPrice;
        private readonly IApiManager _apiManager;
        private readonly ILocalizationService _localizationService;
        private readonly IPaymentService _paymentService;
        private readonly ILogglyService _logglyService;
        private readonly IKeyValueStorageService _keyValueStorageService;
        private string _plan;
        /// <summary>
        /// Guards the loads, so a later Start on the same instance does not fetch plans or the
        /// subscription again.
        /// </summary>
        private bool _onStartCalled;
        private ServiceProviderModel[] _serviceProvidersCollection;
        /// <summary>
        /// LoadSubscriptionPlans writes this field directly, bypassing SetProperty, so no property
        /// change is raised; the view learns of new plans through OnSubscription.
        /// </summary>
        private SubscriptionPlanModel[] _subscritionPlansCollection;

        //events
        public event Action OnProviders;
        /// <summary>
        /// These are public fields rather than events, so the view assigns them and any holder can
        /// replace or invoke them.
        /// </summary>
        public Action<string> BuySubscription;
        public Action OnSubscription;
        public Action<bool> ShowSpinner;

        public IAccountInfoData AccountInfoData { get; set; }
        public IActiveSubscription ActiveSubscription { get; set; }

        public ICommand CloseCommand => new MvxCommand(BackToMenu);
        public MvxCommand<string> PrivacyCommand => new MvxCommand<string>(param =>
        {
            ShowPrivacyPolicy(param);
        });

        public ServiceProviderModel[] ServiceProvidersCollection
        {
            get
            {
                return _serviceProvidersCollection;
            }
            set
            {
                SetProperty(ref _serviceProvidersCollection, value);
            }
        }

        public SubscriptionPlanModel[] SubscritionPlans
        {
            get
            {
                return _subscritionPlansCollection;
            }
            set
            {
                SetProperty(ref _subscritionPlansCollection, value);
            }
        }

        public string TypeWeb = "";
        public ServiceProvidersViewModel(ILoadingService loadingService,
            IMessageService messageService,
            IApiManager apiManager,
            IKeyValueStorageService keyValueStorageService,
            IAccountInfoData accountInfoData,
            ILocalizationService localizationService,
            IPaymentService paymentService,
            ILogglyService logglyService,
            ILogService logService,
            IMixpanelService mixpanelService)
             : base(logService, messageService, loadingService, mixpanelService)
        {
            _apiManager = apiManager;
            _localizationService = localizationService;
            _paymentService = paymentService;
            _keyValueStorageService = keyValueStorageService;
            _logglyService = logglyService;
            AccountInfoData = accountInfoData;
        }

        public override void Start()
        {
            try
            {
                // The two loads are async void and run at the same time. This catch only covers
                // exceptions thrown before their first await, and each load catches its own later
                // failures. OnSubscription can therefore fire twice in either order.
                // ShowSpinner(false) runs at once, before either load finishes.
                base.Start();
                _isPrice = false;

                _logService.OpenScreen("Subscription info");
                
                var dict = new Dictionary<string, string>()
                    {
                        { "ServiceProviderViewModel", "Start" }
                    };
                _mixpanelService.Track("ServiceProviderView", dict);

                if (!_onStartCalled)
                {
                    _onStartCalled = true;
                    LoadSubscriptionPlans();
                    LoadActiveSubscription();

                    ShowSpinner?.Invoke(false);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandling("Failed to start ServiceProvidersViewModel", ex);
            }
        }
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);
            // A missing key gives an empty plan, which LoadSubscriptionPlans treats as no
            // automatic purchase.
            if (parameters.Data.ContainsKey("Plan"))
            {
                _plan = parameters.Data["Plan"];
            }
            else
            {
                _plan = "";
            }
        }

        /// <summary>
        /// Stores the token and plan id under "subscriptiontoken" and "planId". It then shows a
        /// dialog titled with the token, with the plan id as its message and Yes/No buttons that
        /// have no actions, without awaiting it.
        /// </summary>
        public void SaveToken(string token, string planId)
        {
            _keyValueStorageService.GetValue("subscriptiontoken").Value = token;
            _keyValueStorageService.GetValue("planId").Value = planId;

            _messageService.ShowMessageAsync(token, planId, true, true, new MessageButtonData(YES), new MessageButtonData(NO));
        }


        public void GetToken()
        {
            var val = _keyValueStorageService.GetValue("subscriptiontoken").Value;
            var planId = _keyValueStorageService.GetValue("planId").Value;
        }

        /// <summary>
        /// The API result is not inspected. Tracking happens whenever the call returns without
        /// throwing, using the caller's isSuccessful value rather than anything from the response.
        /// </summary>
        public async void SendSubscription(string plan, string token, string source, bool isSuccessful, string transactionData)
        {
            try
            {
                var result = await _apiManager.SendSubscription(plan, token, source, isSuccessful, transactionData);

                var dict = new Dictionary<string, string>();
                dict.Add($"Send subscription", isSuccessful.ToString());
                dict.Add($"Subscription plan", plan);
                dict.Add($"Subscription token", token);

                _mixpanelService.Track("ServiceProviderView", dict);
            }
            catch (Exception ex)
            {
                ExceptionHandling($"Failed to SendSubscriptionPlan ", ex);
            }
        }

        private async void LoadSubscriptionPlans()
        {
            try
            {
                var result = await _apiManager.GetPlans();
                // On a failed or empty response, it returns without raising OnSubscription and
                // leaves the plans unchanged.
                if (!result.IsSuccessful || result.Data == null)
                {

                    return;
                }
                _subscritionPlansCollection = result.Data;
                _isPrice = true;
                OnSubscription?.Invoke();
                // Navigating with Plan set to "X" calls BuySubscription("X") once plans load.
                // Since loads only run on the first Start, this happens at most once per instance.
                if (!string.IsNullOrEmpty(_plan))
                {
                    BuySubscription(_plan);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandling("Failed to LoadSubscriptionPlan method in ServiceProviderInConnectDeviceViewModel", ex);
            }
        }


        private void ShowPrivacyPolicy(string type)
        {
            var dict = new Dictionary<string, string> { { "type", type } };
            ShowViewModel<PrivacyPolicyViewModel>(dict);
        }

        private async void LoadActiveSubscription()
        {
            try
            {
                var result = await _apiManager.GetAccountInfo();
                // A failure is logged, and OnSubscription still fires below, so the view refreshes
                // with ActiveSubscription unchanged (null on a first load).
                if (!result.IsSuccessful || result.Data == null)
                {
                    FailGetActivateSubscriptionToLog(result);
                    
                }
                else
                {
                    ActiveSubscription = result.Data.ActiveSubscription;
                    // Also copies the protected flag into the injected account data.
                    AccountInfoData.IsProtected = result.Data.IsProtected;
                }

                OnSubscription?.Invoke();

            }
            catch (Exception ex)
            {
                ExceptionHandling("Failed to LoadActiveSubscription method in ServiceProviderInConnectDeviceViewModel", ex);
            }
        }

        public void LoadingHide()
        {
            ShowSpinner?.Invoke(false);
        }
        #region Loggly

        /// <summary>
        /// Logs a failed set-provider call with the user name, the chosen provider name, the
        /// response's ToString and the app version.
        /// </summary>
        private void FailSetServiceProviderToLog(ServiceProviderDto selectedService, ApiResponse<object> result)
        {
            var dict = new Dictionary<string, string>()
                {
                    { USER, AccountInfoData.Name  },
                    {SELECTED_SERVICE_PROVIDER,selectedService.Name},
                    {RESPONSE, result.ToString()},
                    {APP_VERSION, Constants.CurrentAppVersion}
                };
            FailResponseToLog(dict, "Set Service Provider");
        }

        /// <summary>
        /// Same shape as the other failure helpers: user name, response text and app version go to
        /// FailResponseToLog under a request name.
        /// </summary>
        private void FailGetActivateSubscriptionToLog(ApiResponse<GetBuildingsResponse> response )
        {
            var dict = new Dictionary<string, string>()
                {
                    { USER, AccountInfoData.Name  },
                    {RESPONSE, response.ToString()},
                    {APP_VERSION, Constants.CurrentAppVersion}
                };
            FailResponseToLog(dict, "Get active subscription");
        }


        private void FailGetServiceProvidersToLog(ApiResponse<ServiceProviderDto[]> result)
        {
            var dict = new Dictionary<string, string>()
                {
                    { USER, AccountInfoData.Name  },
                    {RESPONSE, result.ToString()},
                    {APP_VERSION, Constants.CurrentAppVersion}
                };
            FailResponseToLog(dict, "Get Service Providers");
        }
        /// <summary>
        /// Unlike the failure helpers, this sends a custom event directly with the provider's name
        /// and id.
        /// </summary>
        private void NewServiceProviderEventToLog(ServiceProviderDto selectedService)
        {
            var dict = new Dictionary<string, string>()
                {
                    { USER, AccountInfoData.Name},
                    { SERVICE_PROVIDER_NAME, selectedService.Name},
                    { SERVICE_PROVIDER_ID, selectedService.ServiceProviderId.ToString()},
                    {APP_VERSION,  Constants.CurrentAppVersion}
                };
            _logService.SendCustomEvent("Event: New service provider added", dict);
        }

        /// <summary>
        /// Exposes the injected Loggly service so callers can log through it directly.
        /// </summary>
        public ILogglyService GetLogger()
        {
            return _logglyService;
        }
        #endregion 
    }
}
