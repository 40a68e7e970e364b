/*
 * Shows the user's loyalty points and lets them request more. On Start it records a tracking
 * event, then fetches account info; on success it updates the shared AccountInfoData points. It
 * then copies the points into Loyality and LoyalityString before invoking OnPointsSet, so a failed
 * request shows the previously stored points. EarnPoint sends an earn request of the given type
 * while a spinner is shown, tracks the outcome, and shows a success message only when the request
 * succeeds. Continue closes this view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Color;


namespace AlreRia.Core.ViewModels
{
    public class LoyaltiViewModel : BaseViewModel
    {
        private readonly IKeyValueStorageService _keyValueStorageService;
        private readonly IConnectData _connectData;
        private readonly ILocalizationService _localizationService;


        /// <summary>
        /// Only a closing parenthesis is appended; no opening one is added here.
        /// </summary>
        public string SerialNumber => _connectData.SerialNumber + ")";
        /// <summary>
        /// These properties raise no change notification, so the view learns of new values through
        /// the OnPointsSet callback.
        /// </summary>
        public string ButtonName { get; set; }
        public string LoyalityString { get; set; }
        public int Loyality { get; set; }
        public Action CloseView;
        public IAccountInfoData AccountInfoData { get; set; }

        private readonly IApiManager _apiManager;
        public Action OnPointsSet;

        public LoyaltiViewModel(ILoadingService loadingService,
            IConnectData connectData, IKeyValueStorageService keyValueStorageService, IAccountInfoData accountInfoData,
            IApiManager apiManager, IMessageService messageService, ILocalizationService localizationService,
            IMixpanelService mixpanelService) : base(null, messageService, loadingService, mixpanelService)
        {
            _connectData = connectData;
            _apiManager = apiManager;
            _localizationService = localizationService;
            _keyValueStorageService = keyValueStorageService;
            // The "as" cast yields null if the injected object is not an AccountInfoData.
            AccountInfoData = accountInfoData as AccountInfoData;
        }

        public ICommand ContinueCommand => new MvxCommand(Continue);
        public Action<bool> ShowSpinner;

        public override void Start()
        {
            base.Start();
            _mixpanelService.Track("LoyaltiView",
              new Dictionary<string, string>()
              {
                    { nameof(LoyaltiViewModel), "Start" }
              });

            SetLoyaityPoints();
        }

        /// <summary>
        /// async void, started from Start without being awaited, so the points arrive after Start
        /// has returned.
        /// </summary>
        private async void SetLoyaityPoints()
        {
            var accountInfo = await _apiManager.GetAccountInfo();

            if (accountInfo.IsSuccessful && accountInfo.Data != null)
            {
                AccountInfoData.LoyaltyPoints = accountInfo.Data.LoyaltyPoints;
            }

            // The value shown comes from AccountInfoData either way, so it is freshly fetched on
            // success and the stored value otherwise.
            Loyality = AccountInfoData.LoyaltyPoints;
            LoyalityString = AccountInfoData.LoyaltyPoints.ToString();
            OnPointsSet?.Invoke();

            // ButtonName is set after OnPointsSet runs, so a handler reading it inside that
            // callback still sees the earlier value.
            ButtonName = _localizationService.GetValue("Earn_More");
        }
        private void Continue()
        {
            Close(this);
        }

        public ICommand CloseCommand => new MvxCommand(BackToMenu);


        /// <summary>
        /// Builds an error event with the user name, response text and app version, with a message
        /// of the form "Error: Failed to {requestName} request".
        /// </summary>
        private void FailResponseToLog<T>(ApiResponse<T> response, string requestName)
        {
            var dataForLog = new Dictionary<string, string>
            {
                {Constants.Logs.USER_NAME, AccountInfoData.Name},
                {Constants.Logs.RESPONSE, response.ToString()},
                {Constants.Logs.APP_VERSION, Constants.CurrentAppVersion}
            };
            _logService.SendCustomEvent($"Error: Failed to {requestName} request", dataForLog);
        }

        /// <summary>
        /// The spinner is hidden once the request returns, whatever the result, and the outcome is
        /// tracked as "True" or "False" from the bool.
        /// </summary>
        public async void EarnPoint(string type)
        {
            ShowSpinner?.Invoke(true);

            var result = await _apiManager.LoyaltiEarn(type);
           
            ShowSpinner?.Invoke(false);

             _mixpanelService.Track("LoyaltiView",
                new Dictionary<string, string>()
                {
                    { nameof(EarnPoint), result.IsSuccessful.ToString() }
                });

            // A failed earn request shows nothing to the user; only the tracking event records it.
            if (result.IsSuccessful)
            {

                string title = _localizationService.GetValue(Constants.Strings.SUCCESSFULLY);
                string message = _localizationService.GetValue("Request_has_been_sent");
                await _messageService.ShowMessageAsync(title, message, true);
               
            }
        }
    }
}
