/*
 * Shows the Wi-Fi networks held in Constants.WifiList, lets the user pick one or type a name, asks
 * for a password, and sends those settings to the device through the API manager. Start builds the
 * bindable WifiListItems from the shared list, strongest signal first, and raises OnWiFi and Hide
 * for the view. A chosen network goes from ItemSelectedCommand or ManualSet into SelectedNetwork,
 * then through a password dialog into Connect. Connect copies it into the shared connect data and
 * calls ChangeWifiSettings. The navigation bundle's AddAkita and nowifi values decide where
 * Connect navigates afterwards and whether it sends the settings before its other checks.
 */
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace AlreRia.Core.ViewModels
{
    public class WifiMonitorViewModel : BaseViewModel
    {
        #region Constants
        public const string SCANNING_NETWORKS = "Scanning networks...";
        #endregion

        #region Private fields
        private readonly IConnectData _connectData;
        private readonly IApiManager _apiManager;
        private readonly IWifiMonitorService _wifiMonitorService;
        private readonly ILogglyService _logglyService;
        private IFilesApiService _filesApiService;
        private readonly IGeolocationService _geolocationService;
        private readonly ILocalizationService _localizationService;

        #region Binded fields
        private WifiMonitorData[] _wifiListItems;
        private MvxCommand<WifiMonitorData> _itemSelectedCommand;
        #endregion

        #region UIHandlers
        public Action<string> ShowAlert;
        public Action<bool> ShowSpinner;
        #endregion

        /// <summary>
        /// The network the password dialog and Connect work on. OnItemSelected sets it, and Connect
        /// reads it without a null check.
        /// </summary>
        public WifiMonitorData SelectedNetwork;
        private List<IpBlackPorts> _ports;
        private List<int> _listBlackPorts;
        /// <summary>
        /// Empty unless InitFromBundle finds a "nowifi" key. When it is not empty, Connect sends
        /// the new settings and closes on success before its other checks run.
        /// </summary>
        public string Nowifi = "";
        /// <summary>
        /// 0 unless the bundle's AddAkita key holds another number. After a successful Connect, 0
        /// leads to DeviceConnectedViewModel and any other value leads to HomeViewModel.
        /// </summary>
        private int _addAkita;
        #endregion

        #region Public properties
        public IWifiMonitorData WifiMonitorData { get; set; }
        public IAccountInfoData AccountInfoData { get; set; }
        #endregion

        #region Events
        public event Action OnWiFi;
        public event Action Hide;
        public event Action GetAccessGeolocation;
        public event Action<List<IpBlackPorts>, List<int>, GetOpenPorts> CheckPorts;


        public delegate void GetOpenPorts(byte[] info);

        public Action<AlreRiaDeviceDto> ShowNextButton;

        #endregion

        #region C-tor
        public WifiMonitorViewModel(IConnectData connectData, ILoadingService loadingService, IMessageService messageService, IApiManager apiManager, IWifiMonitorService wifiMonitorService, IWifiMonitorData wifiMonitorData, IGeolocationService geolocationService, IAccountInfoData accountInfoData,
            ILocalizationService localizationService, ILogglyService logglyService, IFilesApiService filesApiService, ILogService logService, IMixpanelService mixpanelService) : base(logService, messageService, loadingService, mixpanelService)
        {
            _connectData = connectData;
            _apiManager = apiManager;
            _wifiMonitorService = wifiMonitorService;
            // The "as" cast leaves the property null if the injected instance is not of class
            // WifiMonitorData.
            WifiMonitorData = wifiMonitorData as WifiMonitorData;
            _geolocationService = geolocationService;
            _localizationService = localizationService;
            _logglyService = logglyService;
            AccountInfoData = accountInfoData;
            _filesApiService = filesApiService;
        }
        #endregion

        #region Lifecycle
        public override async void Start()
        {
            base.Start();
            // The flag stays set for the whole awaited load. It is cleared only after the loading
            // indicator is hidden.
            _isLoadingShow = true;
            await GetWifiNetworks();
            _loadingService.Hide();
            _isLoadingShow = false;
        }
        #endregion

        public bool GetAccessGeo()
        {
            var status = _geolocationService.CheckAccessForGeoLocation();
            return status;
        }

        #region Commands
        public ICommand CloseCommand
        {
            get
            {
                return new MvxCommand(BackToMenu);
            }
        }

        public ICommand ManualSetCommand
        {
            get
            {
                return new MvxCommand(ManualSet);
            }
        }


        public ICommand ScanCommand
        {
            get
            {
                return new MvxCommand(Scan);
            }
        }

        public IMvxCommand ItemSelectedCommand
        {
            get
            {
                // Created once and cached, so the view binds to the same command instance each
                // time. The other commands are built anew on every get.
                return _itemSelectedCommand ?? (_itemSelectedCommand = new MvxCommand<WifiMonitorData>(OnItemSelected));
            }
        }

        public ICommand NextStepCommand
        {
            get
            {
                return new MvxCommand(NextStep);
            }
        }
        #endregion

        #region Public Properties
        public WifiMonitorData[] WifiListItems
        {
            get { return _wifiListItems; }
            set
            {
                SetProperty(ref _wifiListItems, value);
            }
        }

        #endregion

        /// <summary>
        /// Send wifi name and password to manual input dialog
        /// </summary>
        private void ManualSet()
        {
            // The dialog gets this same instance, and the Next button hands it to OnItemSelected.
            // It has no Bssid, so Connect sends no MAC address for it.
            WifiMonitorData selectedNetwork = new WifiMonitorData();

            // UI test builds skip the name dialog and go straight on with a fixed name.
            if (Constants.UITestBuild)
            {
                selectedNetwork.WifiName = "Test";
                OnItemSelected(selectedNetwork);
                return;
            }

            _messageService.ShowInputMessageName(null, $"{_localizationService.GetValue("Enter_WiFi_name")}",
               new MessageButtonData(_localizationService.GetValue(NEXT), () => OnItemSelected(selectedNetwork)), null, selectedNetwork);
        }

        private void Scan()
        {
            ObservableCollection<WifiMonitorData> result = new ObservableCollection<WifiMonitorData>();
            // Builds items with names only, without Bssid or Signal, so a network picked from this
            // list takes the no-MAC path in Connect. If Constants.WifiList is empty, the displayed
            // list is left as it was.
            for (int i = 0; i < Constants.WifiList.Length; i++)
            {
                WifiMonitorData item = new WifiMonitorData();
                item.WifiName = Constants.WifiList[i].Ssid;
                result.Add(item);
                WifiListItems = result.ToArray();
            }
        }

        private void OnItemSelected(WifiMonitorData selectedNetwork)
        {
            SelectedNetwork = selectedNetwork;
            //If Checking Ui Test, we don't have time to wait
            if (Constants.UITestBuild)
            {
                selectedNetwork.WifiName = "Test";
                selectedNetwork.WifiPassword = "UITest";
                Connect();
                return;
            }

            // The dialog gets SelectedNetwork itself, which is the same object as selectedNetwork,
            // and OK then runs Connect, which reads the password from it.
            _messageService.ShowInputMessage(null, $"{_localizationService.GetValue("Enter_password_for")} {selectedNetwork.WifiName}",
              new MessageButtonData(_localizationService.GetValue(OK), () => Connect()), null, SelectedNetwork);
        }

        /// <summary>
        /// Code to Connect Akita
        /// going to DeviveConnected page
        /// </summary>
        public async void Connect()
        {
            try
            {
                var title = "";
                var message = "";
                var success = false;

                // A network entered by hand through ManualSet has no Bssid, so no MAC address is
                // sent for it, not even one of a network picked earlier.
                if (SelectedNetwork.Bssid != null)
                {
                    // GetWifiNetworks stores the Bssid as "BSSID (" + value + ")". Substring drops
                    // the 7-character prefix and the closing bracket: "BSSID (X)" has length 9, so
                    // Substring(7, 1) gives "X".
                    _connectData.Bssid = SelectedNetwork.Bssid.Substring(7, SelectedNetwork.Bssid.Length - 8);
                }
                else
                {
                    _connectData.Bssid = null;
                }

                _connectData.WifiName = SelectedNetwork.WifiName;
                _connectData.WifiPassword = SelectedNetwork.WifiPassword;
                // The location is sent as latitude and longitude separated by a space, read from
                // the shared constants.
                _connectData.Location = $"{Constants.Latitude} {Constants.Longitude}";

                //Fill model for changing wifi settings on chosen Akita
                var selectedDevice = new AlreRiaDeviceDto
                {
                    WifiName = SelectedNetwork.WifiName,
                    WifiPassword = SelectedNetwork.WifiPassword,
                    AlreRiaDeviceId = _connectData.AlreRiaDeviceId,
                    MacAddress = _connectData.Bssid
                };

                // Stops before the spinner is shown or any request is sent when the check fails.
                if (!IsConnected(true)) return;

                ShowSpinner?.Invoke(true);

                // Nowifi comes from the bundle's "nowifi" key. A successful result here closes the
                // view, but the method still goes on to the checks below.
                if (!string.IsNullOrEmpty(Nowifi))
                {
                    var resultChangeWifi = await _apiManager.ChangeWifiSettings(selectedDevice);

                    if (resultChangeWifi.IsSuccessful)
                    {
                        Close(this);
                    }
                }

                // When this shared flag is set, the view closes and the flag is reset, without the
                // ChangeWifiSettings call below.
                if (Constants.IsAkitaWifi)
                {
                    Close(this);
                    Constants.IsAkitaWifi = false;
                    ShowSpinner?.Invoke(false);
                    return;
                }

                // The spinner is hidden right after this request, on both success and failure,
                // before any navigation or message.
                var result = await _apiManager.ChangeWifiSettings(selectedDevice);

                ShowSpinner?.Invoke(false);

                // On failure the server message is shown, and success stays false.
                if (!result.IsSuccessful)
                {
                    title = _localizationService.GetValue(OOPPS);
                    message = result.Message;
                    success = false;
                }
                else
                {
                    AlreRiaDeviceAddedEventToLog();

                    // Which screen follows depends on the AddAkita value received in the bundle.
                    if (_addAkita == 0)
                    {
                        ShowViewModel<DeviceConnectedViewModel>();
                    }
                    else
                    {
                        ShowViewModel<HomeViewModel>();
                    }

                    Close(this);
                    // The view gets the device model that was just sent, with name, password,
                    // device id and MAC address.
                    ShowNextButton?.Invoke(selectedDevice);
                    return;
                }

                // Reached only on failure, since the success branch returns before this line.
                await _messageService.ShowMessageAsync(title, message, success);
            }
            catch (Exception e)
            {
                // Hides the spinner so it does not stay on screen if any step above throws.
                ShowSpinner?.Invoke(false);
                ExceptionHandling("Failed to Connect method in WifiMonitorViewModel", e);
            }
        }


        public async Task GetWifiNetworks()
        {
            try
            {
                ObservableCollection<WifiMonitorData> result = new ObservableCollection<WifiMonitorData>();
                // Array.Sort reorders the shared Constants.WifiList in place. The comparison
                // n.Signal - m.Signal sorts in descending order: for signals 40 and 70 it puts 70
                // first.
                Array.Sort(Constants.WifiList, (m, n) => n.Signal - m.Signal);
                for (int i = 0; i < Constants.WifiList.Length; i++)
                {
                    WifiMonitorData item = new WifiMonitorData();
                    item.WifiName = Constants.WifiList[i].Ssid;
                    // Wraps the Bssid in "BSSID (...)" for display. Connect removes this wrapper
                    // again before sending.
                    item.Bssid = $"BSSID ({Constants.WifiList[i].Bssid})";
                    item.Signal = Constants.WifiList[i].Signal;
                    result.Add(item);
                }

                WifiListItems = result.ToArray();

                // Both events fire after the list is set, even when it is empty.
                OnWiFi?.Invoke();
                Hide?.Invoke();
                // An empty result only logs a warning. The user is shown no message here.
                if (WifiListItems.Length == 0)
                {
                    WarningNotFoundWifiToLog();
                }
            }
            catch (Exception e)
            {
                ExceptionHandling("Failed to Connect method in WifiMonitorViewModel", e);
            }
        }

        private void NextStep()
        {
        }

        #region LogToLoggly
        private void FailGetlocationToLog(bool servicesDisabled)
        {
            var data = new Dictionary<string, string>();
            if (servicesDisabled)
            {
                // The reason entry is added only when services are disabled. The serial number and
                // app version are always sent.
                data.Add(REASON, "GeoLocation Services disabled in settings");
            }
            data.Add(DEVICE_SN, _connectData.SerialNumber);
            data.Add(APP_VERSION, Constants.CurrentAppVersion);

            _logService.SendCustomEvent("Error: Failed to get geolocation", data);
        }

        private void FailActiveDeviceToLog(ApiResponse<SendActivateDeviceResponse> apiResponse)
        {
            var data = new Dictionary<string, string>
            {
                { USER , AccountInfoData.Name },
                { DEVICE_SN, _connectData.SerialNumber },
                { RESPONSE, apiResponse.ToString() },
                { APP_VERSION, Constants.CurrentAppVersion }
            };

            _logService.SendCustomEvent("Error: Failed to Activate Device request", data);
        }

        private void AlreRiaDeviceAddedEventToLog()
        {
            var data = new Dictionary<string, string>
            {
                { USER , AccountInfoData.Name },
                { DEVICE_SN, _connectData.SerialNumber },
                { APP_VERSION, Constants.CurrentAppVersion }
            };

            _logService.SendCustomEvent("Event: New High IoT device added", data);
        }
        private void WarningNotFoundWifiToLog()
        {
            var data = new Dictionary<string, string>
            {
                { USER , AccountInfoData.Name },
                { APP_VERSION, Constants.CurrentAppVersion }

            };

            _logService.SendCustomEvent("Warning: Wifi networks not found", data);
        }

        private void WarningFrequencyWifiToLog(string frequency)
        {
            var data = new Dictionary<string, string>
            {
                { USER , AccountInfoData.Name },
                { APP_VERSION, Constants.CurrentAppVersion },
                { "Fequency", frequency }
            };

            // Sent through the Loggly service, not the log service used by the other helpers here.
            _logglyService.SendLog("Error: ", "Warning: Wifi frequency", null, "Error information", data);
        }
        #endregion

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            _addAkita = 0;
            if (parameters.Data.ContainsKey("AddAkita"))
            {
                // int.Parse throws if the AddAkita value is not a whole number.
                _addAkita = int.Parse(parameters.Data["AddAkita"]);
            }

            if (parameters.Data.ContainsKey("nowifi"))
            {
                Nowifi = parameters.Data["nowifi"];
            }
            base.InitFromBundle(parameters);
        }
    }
}
