/*
 * Loads the account's devices when the screen starts and lists their MAC addresses for a picker.
 * When a MAC is chosen, it fetches that device's status and publishes alert counts, Wi-Fi signal
 * and internet quality through change-notifying properties. Start must succeed before any
 * selection or OpenWifiSettings, because those loop over DevicesCollection, which is assigned only
 * after a successful device response. A selection flows from OnMacSelected or MacSelectedCommand
 * into OnMacSelectedCommand, then GetDeviceLog, which finishes by calling OnDevices so the view
 * can refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Api.Models.AlreRiaDevices;
using AlreRia.Core.Data;
using AlreRia.Core.Network;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Color;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.LatestVersion;
using System.Collections.ObjectModel;

namespace AlreRia.Core.ViewModels
{
    public class HomeStatusViewModel : BaseViewModel
    {


        public IAccountInfoData AccountInfoData { get; set; }
        /// <summary>
        /// Captured once at construction in the universal sortable "u" format, so it stays fixed
        /// for the lifetime of this view model.
        /// </summary>
        private readonly string _dateTimeForAletBadgeRequst = DateTime.UtcNow.ToString("u");
        private readonly IApiManager _apiManager;
        private readonly IKeyValueStorageService _keyValueStorageService;
        private readonly IPushNotificationService _pushNotificationService;
        private readonly ILocalizationService _localizationService;
        private readonly IVersionService _versionService;

        private string _risksToShow = "10";

        private readonly IAppRunningStateService _appRunningStateService;
        private readonly ILogglyService _logglyService;
        private ObservableCollection<string> _items;

        /// <summary>
        /// Start assigns _items directly rather than through this setter, so no PropertyChanged for
        /// Items is raised then; each later Add notifies through the collection's own change
        /// events.
        /// </summary>
        public ObservableCollection<string> Items
        {
            get { return _items; }
            protected set
            {
                SetProperty(ref _items, value);
                RaisePropertyChanged(() => Items);
            }
        }

        /// <summary>
        /// Set to true only in OnMacSelectedCommand, and nothing here sets it back to false.
        /// </summary>
        public bool IsWifi;

        private readonly INetworkMonitorService _networkMonitorService;
        private string _mac;
        private int _highAlert;
        private int _criticalAlert;
        private int _middleAlert;
        private string _internetQuality;
        private string _wifiSignal;
        private DeviceState _state;

        /// <summary>
        /// Alert counts come from the status response's Risks; GetDeviceLog sets all three to -1
        /// when the device is OFF, so -1 means no data rather than a count. These setters notify
        /// even when the value is unchanged, unlike Mac and State, which use SetProperty.
        /// </summary>
        public int CriticalAlert
        {
            get { return _criticalAlert; }
            set
            {
                _criticalAlert = value;
                RaisePropertyChanged(() => CriticalAlert);
            }
        }

        public int HighAlert
        {
            get { return _highAlert; }
            set
            {
                _highAlert = value;
                RaisePropertyChanged(() => HighAlert);
            }
        }

        public int MiddleAlert
        {
            get { return _middleAlert; }
            set
            {
                _middleAlert = value;
                RaisePropertyChanged(() => MiddleAlert);
            }
        }

        public string Mac
        {
            get { return _mac; }
            set
            {
                SetProperty(ref _mac, value);
            }
        }

        public string InternetQuality
        {
            get { return _internetQuality; }
            set
            {
                _internetQuality = value;
                RaisePropertyChanged(() => InternetQuality);
            }
        }

        public string WifiSignal
        {
            get { return _wifiSignal; }
            set
            {
                _wifiSignal = value;
                RaisePropertyChanged(() => WifiSignal);
            }
        }

        public DeviceState State
        {
            get { return _state; }
            set
            {
                SetProperty(ref _state, value);
            }
        }

        List<object> _status;
        /// <summary>
        /// Start invokes this only with false, once the device request has returned.
        /// </summary>
        public Action<bool> ShowSpinner;
        /// <summary>
        /// Invoked at the end of every GetDeviceLog run, whether the status request succeeded,
        /// failed or threw.
        /// </summary>
        public Action OnDevices;

        public HomeStatusViewModel(ILoadingService loadingService,
        IMessageService messageService,
            IApiManager apiManager,
            IKeyValueStorageService keyValueStorageService,
            IPushNotificationService pushNotificationService,
            IAccountInfoData accountInfoData,
            ILocalizationService localizationService,
            IVersionService versionService,
            IAppRunningStateService appRunningStateService,
            ILogglyService logglyService,
            INetworkMonitorService networkMonitorService,
            ILogService logService,
            IMixpanelService mixpanelService) : base(logService, messageService, loadingService, mixpanelService)
        {
            _apiManager = apiManager;
            _keyValueStorageService = keyValueStorageService;
            _pushNotificationService = pushNotificationService;
            _localizationService = localizationService;
            _versionService = versionService;
            _appRunningStateService = appRunningStateService;
            _logglyService = logglyService;
            _networkMonitorService = networkMonitorService;
            // The "as" cast yields null if the injected object is not an AccountInfoData.
            AccountInfoData = accountInfoData as AccountInfoData;


        }

        /// <summary>
        /// async void, so the framework does not wait for it; DevicesCollection stays null until
        /// the device request returns successfully.
        /// </summary>
        public override async void Start()
        {
            base.Start();

            _items = new ObservableCollection<string>();

            var devicesListResponse = await _apiManager.GetAlreRiaDevices();

            ShowSpinner?.Invoke(false);

            // On failure the server's message is shown and the method returns, leaving
            // DevicesCollection unassigned and the time tracker not stopped.
            if (!devicesListResponse.IsSuccessful || devicesListResponse.Data == null)
            {
                FailResponseToLog(devicesListResponse);
                await _messageService.ShowMessageAsync(_localizationService.GetValue(Constants.Strings.OOPPS),
                    devicesListResponse.Message);
                return;
            }

            // Each DTO is wrapped in a model, and the results are materialised as an array so the
            // later loops can index into them.
            DevicesCollection = devicesListResponse.Data.Select(d =>
            {

                return new AlreRiaDeviceModel(d);
            })
                .ToArray();

            


            // Items keeps the response order, and duplicate MAC addresses are added as they come.
            for (int i = 0; i < DevicesCollection.Length; i++)
            {
                _items.Add(DevicesCollection[i].Dto.MacAddress);

            }

            StopTimeTracker("AkitaDevicesViewT");
        }

        public AlreRiaDeviceModel[] DevicesCollection;

        /// <summary>
        /// Uses the first device whose MAC equals the selected Mac; if none matches, an empty Id is
        /// passed on, with isFail always "false".
        /// </summary>
        public void OpenWifiSettings()
        {
            var deviceId = "";
            for (int i = 0; i < DevicesCollection.Length; i++)
            {
                if (DevicesCollection[i].Dto.MacAddress == Mac)
                {

                    deviceId = DevicesCollection[i].Dto.AlreRiaDeviceId.ToString();
                    break;
                }
            }


            Dictionary<string, string> dic = new Dictionary<string, string>()
            {
                { "Id", deviceId },{"isFail","false"}
            };


            ShowViewModel<ChangeWifiViewModel>(dic);
        }

        /// <summary>
        /// Precondition: DevicesCollection must be non-empty, because index 0 is read before the
        /// try block. If no device matches the MAC, the status of the first device is requested
        /// instead.
        /// </summary>
        private async void GetDeviceLog(string mac)
        {
            var id = DevicesCollection[0].Dto.AlreRiaDeviceId.ToString();

            try
            {
 
                for (int i = 0; i < DevicesCollection.Length; i++)
                {
                    if (DevicesCollection[i].Dto.MacAddress == mac)
                    {
                        id = DevicesCollection[i].Dto.AlreRiaDeviceId.ToString();
                        break;
                    }
                }

                var statusResponse = await _apiManager.GetAlreRiaStates(id);
                if (statusResponse.IsSuccessful && statusResponse.Data != null)
                {
                    // Only the exact string "ON" counts as on; any other value, including null, is
                    // treated as OFF.
                    if (statusResponse.Data.State == "ON")
                    {
                        State = DeviceState.ON;
                    }
                    else
                    {
                        State = DeviceState.OFF;
                    }

                    // For an OFF device, -1 and "--" placeholders replace the last shown values.
                    if(State == DeviceState.OFF)
                    {
                        CriticalAlert = -1;
                        HighAlert = -1;
                        MiddleAlert = -1;

                        WifiSignal = "--";
                        InternetQuality = "--";

                    }
                    else
                    {
                        // On a failed or empty status response none of these run, so the previous
                        // device's values stay on screen. Any exception thrown here is swallowed
                        // below, which can leave some properties updated and others not.
                        CriticalAlert = statusResponse.Data.Risks.Critical;
                        HighAlert = statusResponse.Data.Risks.High;
                        MiddleAlert = statusResponse.Data.Risks.Medium;

                        WifiSignal = statusResponse.Data.WiFiQuality;
                        InternetQuality = statusResponse.Data.InternetQuality;
                    }





                }


            }
            catch (Exception)
            {
            }

            OnDevices?.Invoke();
        }

        public ICommand CloseCommand => new MvxCommand(BackToMenu);

        /// <summary>
        /// Created on first access and then cached, so bindings always receive the same command
        /// instance.
        /// </summary>
        public MvxCommand<string> MacSelectedCommand
        {
            get
            {
                this._macSelectedCommand = this._macSelectedCommand ?? new MvxCommand<string>(this.OnMacSelectedCommand);
                return this._macSelectedCommand;
            }
        }

        private void OnMacSelectedCommand(string mac)
        {


            for (int i = 0; i < DevicesCollection.Length; i++)
            {
                if (DevicesCollection[i].Dto.MacAddress == mac)
                {
                    // Any IsWiFiFailed value other than true, including null, sets the "No Wi-Fi"
                    // text. A later ON status in GetDeviceLog overwrites it.
                    if (DevicesCollection[i].Dto.IsWiFiFailed != true)
                    {
                        IsWifi = true;
                        WifiSignal = "No Wi-Fi";
                    }
                    break;
                }
            }

            // GetDeviceLog is async void, so Mac is assigned after the status request starts but
            // usually before its result arrives.
            GetDeviceLog(mac);
            Mac = mac;
        }

        public object OnMacSelected
        {
            get
            {
                return _mac;
            }
            // The value is passed through ToString, so setting null throws.
            set
            {
                OnMacSelectedCommand(value.ToString());
            }
        }

        private MvxCommand<string> _macSelectedCommand;


        /// <summary>
        /// Logs the response and app version through the base overload under the "Get AlreRia
        /// Devices" label.
        /// </summary>
        private void FailResponseToLog(ApiResponse<AlreRiaDeviceDto[]> response)
        {
            var logData = new Dictionary<string, string>
            {
                {Constants.Logs.RESPONSE, response.ToString()},
                {Constants.Logs.APP_VERSION, Constants.CurrentAppVersion}
            };
            FailResponseToLog(logData, "Get AlreRia Devices");
        }
    }
}
