/*
 * Drives the end-user agreement screen, where three agreement flags must all be true before
 * NextStep goes further. On proceeding, it stores the current day of the month and sends an
 * agreement for each entry in Constants.Eulas. It then logs and tracks the confirmation, closes
 * itself and opens HomeViewModel. A connectivity check runs first and shows the no-internet dialog
 * when offline.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.ViewModels
{
    public class EulaViewModel : BaseViewModel
    {
        private readonly IApiManager _apiManager;
        private readonly IKeyValueStorageService _keyValueStorageService;
        /// <summary>
        /// Starts false, while the policy and warranty flags start true, so by default only the
        /// EULA flag has to be set by the user.
        /// </summary>
        private bool _isEulAgree;

        public IAccountInfoData AccountInfoData { get; set; }

        public ICommand NextStepCommand => new MvxCommand(NextStep);

        public bool IsEulAgree
        {
            get
            {
                return _isEulAgree;
            }
            set
            {
                // SetProperty raises a change notification only when the value actually differs.
                SetProperty(ref _isEulAgree, value);
            }
        }

        private bool _isPolicyAgree = true;
        public bool IsPolicyAgree
        {
            get
            {
                return _isPolicyAgree;
            }
            set
            {
                SetProperty(ref _isPolicyAgree, value);
            }
        }

        private bool _isWarrantyAgree = true;
        public bool IsWarrantyAgree
        {
            get
            {
                return _isWarrantyAgree;
            }
            set
            {
                SetProperty(ref _isWarrantyAgree, value);
            }
        }

        public EulaViewModel(
     ILoadingService loadingService, IKeyValueStorageService keyValueStorageService,
     IMessageService messageService, ILogService logService,
     IApiManager apiManager, IAccountInfoData accountInfoData, IMixpanelService mixpanelService)
     : base(logService, messageService, loadingService, mixpanelService)
        {
            _keyValueStorageService = keyValueStorageService;
            _apiManager = apiManager;
            // NextStep later reads Email from this value when it logs the confirmation.
            AccountInfoData = accountInfoData as AccountInfoData;
        }

        public override void Start()
        {
            base.Start();

            var dict = new Dictionary<string, string>()
                {
                    { "EulaViewModel", "Start" }
                };
            _mixpanelService.Track("EulaView", dict);
        }

        private async void NextStep()
        {
            if (!IsConnected(true))
            {
                return;
            }

            // Returns silently; no message is shown when a flag is unset.
            if (!IsEulAgree || !IsPolicyAgree || !IsWarrantyAgree)
            {
                return;
            }

            int dayOfMonth = DateTime.Today.Day;

            // Only the day number is stored; the 7th of any month stores "7".
            _keyValueStorageService.GetValue(DATE).Value = dayOfMonth.ToString();

            // Agreements are sent one at a time in array order. Any exception stops the remaining
            // sends and is swallowed, and the flow still logs, closes and navigates.
            try
            {
                for (int i = 0; i < Constants.Eulas.Length; i++)
                {
                    await _apiManager.SendAgree(Constants.Eulas[i].Id.ToString());
                }
            }
            catch
            {
            }

            var dict = new Dictionary<string, string>()
                {
                    { "User email", AccountInfoData.Email},
                    {APP_VERSION, Constants.CurrentAppVersion }
                };
            _logService.SendCustomEvent("Event: Confirm EULA", dict);
            var propertiesMixpanel = new Dictionary<string, string>()
                {
                    { "Confirm EULA", "true" }
                };
            _mixpanelService.Track("EulaView", propertiesMixpanel);

            // Closes this screen first, then asks for HomeViewModel.
            Close(this);

            ShowViewModel<HomeViewModel>();
        }
    }
}
