/*
 * Lets the user move a device to another Wi-Fi network. InitFromBundle reads the device id, MAC
 * and failure flag and starts a Wi-Fi state request; Start then loads the networks the device
 * reports, sorted by signal, and the device's stored network. A network comes from the list, is
 * typed by name, is the device's old network or is the phone's current one. Outside UI test builds
 * each path fills SelectedNetwork and opens a password prompt leading to Connect, which sends
 * name, password, device id and BSSID to the API. OnWiFi is raised after each load or change.
 */
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace AlreRia.Core.ViewModels
{
    public class ChangeWifiViewModel : BaseViewModel
    {
        private readonly IApiManager _apiManager;
        private readonly IConnectData _connectData;
        private readonly ILocalizationService _localizationService;
        private readonly IWifiMonitorService _wifiMonitorService;
        /// <summary>
        /// Only ManualSet checks this flag; list, old-network and current-network selections go
        /// ahead regardless of it.
        /// </summary>
        private bool _isbuisy = false;
        public IAccountInfoData _accountInfoData;
        public Action<string> ShowAlert;
        public string SelectWifiName;
        public Action<bool> ShowSpinner;
        private string _wifiName = "";
        private string _wifiState = "";
        private string _wifiNameOld = "";
        /// <summary>
        /// Starts in the same "BSSID (...)" wrapping used for every later value assigned to BSSID.
        /// </summary>
        private string _bssid = "BSSID ()";
        private MvxCommand<WifiMonitorData> _itemSelectedCommand;
        /// <summary>
        /// Holds 0, 1 or 2 as SetIsFailed maps them, and Connect sets 2 after a successful change;
        /// with no flag received it stays at the int default of 0.
        /// </summary>
        public int IsFail;

        #region ICommand
        public ICommand CloseCommand { get { return new MvxCommand(BackToMenu); } }
        public ICommand ManualSetCommand { get { return new MvxCommand(ManualSet); } }
        public event Action OnWiFi;
        public event Action GetWiFi;
        public event Action GetAccessGeolocation;
        #endregion

        #region Attribute

        public string WifiName
        {
            get { return _wifiName; }
            set { SetProperty(ref _wifiName, value); }
        }

        public string WifiState
        {
            get { return _wifiState; }
            set { SetProperty(ref _wifiState, value); }
        }

        public string WifiNameOld
        {
            get { return _wifiNameOld; }
            set { SetProperty(ref _wifiNameOld, value); }
        }

        /// <summary>
        /// Like the other parameterless commands, a new MvxCommand is built on every read;
        /// ItemSelectedCommand below is built once and then cached.
        /// </summary>
        public ICommand SelectCommand { get { return new MvxCommand(OnItemSelected); } }
        public IMvxCommand ItemSelectedCommand
        {
            get { return _itemSelectedCommand ?? (_itemSelectedCommand = new MvxCommand<WifiMonitorData>(OnItemSelected)); }
        }
        public ICommand SelectCommandAV { get { return new MvxCommand(OnItemSelectedAV); } }
        public string BSSID
        {
            get { return _bssid; }
            set { SetProperty(ref _bssid, value); }
        }

        private string _mac;
        private string _id;
        /// <summary>
        /// Replaced by each selection path before its password prompt; the prompt is handed this
        /// object, and CheckPass and Connect then read its WifiPassword.
        /// </summary>
        public WifiMonitorData SelectedNetwork = new WifiMonitorData();

        /// <summary>
        /// Raw networks as the device reported them; WifiListItems holds the display copies built
        /// from them.
        /// </summary>
        private WifiState[] _wifiList;
        private WifiMonitorData[] _wifiListItems;

        public WifiMonitorData[] WifiListItems
        {
            get { return _wifiListItems; }
            set { SetProperty(ref _wifiListItems, value); }
        }
        #endregion
        public ChangeWifiViewModel(IAccountInfoData accountInfoData, ILocalizationService localizationService, IWifiMonitorService wifiMonitorService, IConnectData connectData, IMessageService messageService, IApiManager apiManager, ILogService logService, ILoadingService loadingService, IMixpanelService mixpanelService) : base(logService, messageService, loadingService, mixpanelService)
        {
            _apiManager = apiManager;
            _connectData = connectData;
            _wifiMonitorService = wifiMonitorService;
            _localizationService = localizationService;
            _accountInfoData = accountInfoData;
        }
        public async override void Start()
        {
            base.Start();
            // Paired with StopTimeTracker("ChangeWifiViewT") in the finally of GetWifiNetworks, so
            // the tracked time spans Start up to the end of the first network load.
            StartTimeTracker();
            var dict = new Dictionary<string, string>();
            dict.Add("ChangeWifiViewModel", "Start");
            _mixpanelService.Track("ChangeWifi", dict);
            // The flag is cleared once the load has finished.
            _isLoadingShow = true;
            await GetWifiNetworks();
            _isLoadingShow = false;
        }
        private void ManualSet()
        {
            // Blocks a second manual entry until Connect clears the flag in its finally, or the
            // password prompt is cancelled or given an empty password.
            if (_isbuisy)
                return;
            // A fresh object per entry, handed to the name prompt; NEXT then passes that same
            // object on to the password prompt.
            WifiMonitorData selectedNetwork = new WifiMonitorData();
            _isbuisy = true;

            // In a UI test build the name prompt is skipped and the fixed name goes straight to
            // OnItemSelected, which adds the test password and connects.
            if (Constants.UITestBuild)
            {
                selectedNetwork.WifiName = "Test";
                OnItemSelected(selectedNetwork);
                return;
            }

            _messageService.ShowInputMessageName(null, $"{_localizationService.GetValue("Enter_WiFi_name")}", new MessageButtonData(_localizationService.GetValue(NEXT), delegate
            {
                OnItemSelected(selectedNetwork);
            }), null, selectedNetwork);

        }
        private void OnItemSelected(WifiMonitorData selectedNetwork)
        {
            // Stores the object itself, not a copy, so the password prompt and Connect work on the
            // item the list or the name prompt supplied.
            SelectedNetwork = selectedNetwork;

            if (Constants.UITestBuild)
            {
                SelectedNetwork.WifiName = "Test";
                SelectedNetwork.WifiPassword = "UITest";
                Connect();
                return;
            }

            // Cancel releases the busy flag set by ManualSet, so another manual entry is allowed.
            _messageService.ShowInputMessage(null, $"{_localizationService.GetValue("Enter_password_for")} {SelectedNetwork.WifiName}", new MessageButtonData(_localizationService.GetValue(OK), delegate
                {
                    CheckPass();
                }),
                new MessageButtonData(_localizationService.GetValue(CANCEL), delegate
                {
                    _isbuisy = false;
                }), SelectedNetwork);
        }
        private async void CheckPass()
        {
            // An empty password is refused here, and the busy flag is released so the entry can
            // be started again; the other entry points call Connect without this check.
            if (string.IsNullOrEmpty(SelectedNetwork.WifiPassword))
            {
                _isbuisy = false;
                await _messageService.ShowMessageAsync(_localizationService.GetValue(ERROR), _localizationService.GetValue("WiFi_password_is_empty"), false, false, new MessageButtonData(_localizationService.GetValue(OK), delegate { }), null);
            }
            else
                Connect();
        }
        public async Task GetWifiNetworks()
        {
            try
            {
                // A missing or non-numeric _id parses to 0, and 0 is then sent as the device id.
                int.TryParse(_id, out int deviceId);
                _connectData.AlreRiaDeviceId = deviceId;
                var responseDevice = await _apiManager.GetDeviceState(_connectData);

                ObservableCollection<WifiMonitorData> ListGroup = new ObservableCollection<WifiMonitorData>();

                // Starts empty so a null Data in the response yields a list with no items instead
                // of keeping the previous load's.
                _wifiList = new WifiState[0];

                if (responseDevice.Data != null)
                {
                    _wifiList = responseDevice.Data;
                    // Returning n minus m sorts by descending signal: with m = -70 and n = -40 the
                    // result is 30, so the -70 network sorts after the -40 one.
                    Array.Sort(_wifiList, delegate (WifiState m, WifiState n) { return (n.Signal - m.Signal); });
                    Constants.WifiList = _wifiList;
                }

                // The phone's current SSID becomes WifiName, which OnItemSelectedAV later offers
                // as the network to connect to.
                var ssid = _wifiMonitorService.GetCurrentSsid();
                WifiName = ssid;
                for (int i = 0; i < _wifiList.Length; i++)
                {
                    WifiMonitorData listItem = new WifiMonitorData();
                    listItem.WifiName = _wifiList[i].Ssid;
                    // Wrapped as "BSSID (...)" for display; Connect strips this wrapping again
                    // before sending the value.
                    listItem.Bssid = "BSSID (" + _wifiList[i].Bssid + ")";
                    listItem.Signal = _wifiList[i].Signal;
                    ListGroup.Add(listItem);
                }
                if (ListGroup != null)
                {
                    WifiListItems = ListGroup.ToArray();
                }

                // When IsConnected is false, the lookup of the device's stored network is skipped,
                // but the list already published stays.
                if (!IsConnected(showError: true))
                    return;

                var alreRiaDevicesResponse = await _apiManager.GetAlreRiaDevices();
                if (alreRiaDevicesResponse.IsSuccessful && alreRiaDevicesResponse.Data != null)
                {
                    for (int i = 0; i < alreRiaDevicesResponse.Data.Length; i++)
                    {
                        // The id is compared as text with the bundle's "Id", so "07" would not
                        // match 7; a match updates the failure flag, the old network name and the
                        // BSSID.
                        if (alreRiaDevicesResponse.Data[i].AlreRiaDeviceId.ToString() == _id)
                        {
                            SetIsFailed(alreRiaDevicesResponse.Data[i].IsWiFiFailed.ToString().ToLower());
                            WifiNameOld = alreRiaDevicesResponse.Data[i].WifiName;
                            BSSID = "BSSID (" + alreRiaDevicesResponse.Data[i].WiFiBssid + ")";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandling("Failed to Connect method in WifiMonitorViewModel", ex);
            }
            finally
            {
                // Raised even after an exception, so the view refreshes from whatever state was
                // reached.
                OnWiFi?.Invoke();
                StopTimeTracker("ChangeWifiViewT");
            }
        }
        private void OnItemSelected()
        {
            // A network of its own, so a list item picked earlier is neither renamed nor sent.
            SelectedNetwork = new WifiMonitorData();
            // In a UI test build Connect starts with the test values, and the password prompt
            // below still opens afterwards.
            if (Constants.UITestBuild)
            {
                SelectedNetwork.WifiName = "Test";
                SelectedNetwork.WifiPassword = "UITest";
                Connect();
            }
            else
            {
                SelectedNetwork.WifiName = WifiNameOld;
            }

            _messageService.ShowInputMessage(null, $"{_localizationService.GetValue("Enter_password_for")} {WifiNameOld}", new MessageButtonData(_localizationService.GetValue(OK), delegate
                {
                    Connect();
                }), null, SelectedNetwork);
        }
        /// <summary>
        /// Connects the device to the network the phone itself is on, taking WifiName as read in
        /// GetWifiNetworks; it follows the same steps as the parameterless OnItemSelected.
        /// </summary>
        private void OnItemSelectedAV()
        {
            SelectedNetwork = new WifiMonitorData();
            if (Constants.UITestBuild)
            {
                SelectedNetwork.WifiName = "Test";
                SelectedNetwork.WifiPassword = "UITest";
                Connect();
            }
            else
            {
                SelectedNetwork.WifiName = WifiName;
            }

            _messageService.ShowInputMessage(null, $"{_localizationService.GetValue("Enter_password_for")} {WifiName}", new MessageButtonData(_localizationService.GetValue(OK), delegate
                {
                    Connect();
                }), null, SelectedNetwork);
        }
        /// <summary>
        /// Sends the chosen network to the API and updates the screen. A blank name stops with an
        /// error before anything is written to _connectData.
        /// </summary>
        public async void Connect()
        {
            try
            {
                var title = "";
                var message = "";
                var success = false;
                if (string.IsNullOrWhiteSpace(SelectedNetwork.WifiName))
                {
                    title = _localizationService.GetValue(ERROR) + "!";
                    message = _localizationService.GetValue("WiFi_password_is_empty");
                    await _messageService.ShowMessageAsync(title, message, success);
                    return;
                }
                _connectData.WifiName = SelectedNetwork.WifiName;
                _connectData.WifiPassword = SelectedNetwork.WifiPassword;
                if (SelectedNetwork.Bssid != null)
                {
                    // Removes the 7-character "BSSID (" prefix and the closing parenthesis: "BSSID
                    // (aa:bb)" has length 13, and Substring(7, 5) gives "aa:bb"; the value must be
                    // in that wrapped form.
                    _connectData.Bssid = SelectedNetwork.Bssid.Substring(7, SelectedNetwork.Bssid.Length - 8);
                }
                else
                {
                    // A network typed in or reconnected to has no Bssid, so an earlier network's one
                    // is not sent with it.
                    _connectData.Bssid = null;
                }
                var dto = new AlreRiaDeviceDto();
                dto.WifiName = SelectedNetwork.WifiName;
                dto.WifiPassword = SelectedNetwork.WifiPassword;
                // The device this screen was opened for, as GetWifiNetworks stored it from the bundle.
                dto.AlreRiaDeviceId = _connectData.AlreRiaDeviceId;
                dto.MacAddress = _connectData.Bssid;
                ShowSpinner?.Invoke(true);
                var responseCW = await _apiManager.ChangeWifiSettings(dto);

                // On an unsuccessful response the screen state is left unchanged.
                if (responseCW.IsSuccessful)
                {
                    // After success the state shows the localized "Verifying" text, the old name
                    // and BSSID show the new network, and IsFail becomes 2, the value SetIsFailed
                    // gives an empty flag.
                    WifiState = _localizationService.GetValue("Verifying");
                    Constants.IsAkitaWifi = false;
                    WifiNameOld = SelectedNetwork.WifiName;
                    BSSID = "BSSID (" + _connectData.Bssid + ")";
                    IsFail = 2;
                }
                // Tracking runs for both outcomes, with the result logged as text; the logged id
                // comes from Constants.AlreRiaDeviceId, not from the dto.
                var dict = new Dictionary<string, string>();
                dict.Add("Name", SelectedNetwork.WifiName);
                dict.Add("MacAddress", _connectData.Bssid);
                dict.Add("AlreRiaDeviceId", Constants.AlreRiaDeviceId.ToString());
                dict.Add("Result", responseCW.IsSuccessful.ToString());
                _mixpanelService.Track("ChangeWifi", dict);
            }
            catch (Exception ex)
            {
                _messageService.ShowMessageAsync("", ex.Message, true);
                ExceptionHandling("Failed to Connect method in WifiMonitorViewModel", ex);
            }
            finally
            {
                // Always releases the busy flag so another manual entry is allowed, and hides the
                // spinner whether the change succeeded or not.
                _isbuisy = false;
                ShowSpinner?.Invoke(false);
                OnWiFi?.Invoke();
            }

        }

        #region Other
        /// <summary>
        /// Reads the bundle: "Id" selects the device and starts GetWifiState at once, "Mac"
        /// defaults to an empty string when absent, and "isFail" sets IsFail through SetIsFailed.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            if (parameters.Data.ContainsKey("Id"))
            {
                _id = parameters.Data["Id"];
                // Not awaited, so it can run alongside GetWifiNetworks from Start; both may set
                // WifiNameOld, and whichever reply arrives later wins.
                GetWifiState(_id);
            }

            if (parameters.Data.ContainsKey("Mac"))
            {
                _mac = parameters.Data["Mac"];
            }
            else
            {
                _mac = "";
            }

            if (parameters.Data.ContainsKey("isFail"))
            {
                var param = parameters.Data["isFail"];
                SetIsFailed(param);
            }

            base.InitFromBundle(parameters);
        }

        /// <summary>
        /// Maps flag text to IsFail: "" to 2, "true" to 1, "false" to 0. Any other text, such as
        /// "True", leaves IsFail unchanged, so GetWifiNetworks lowercases its value before calling
        /// this.
        /// </summary>
        private void SetIsFailed(string param)
        {
            switch (param)
            {
                case "":
                    IsFail = 2;
                    break;
                case "true":
                    IsFail = 1;
                    break;
                case "false":
                    IsFail = 0;
                    break;
            }
        }

        private async void GetWifiState(string id)
        {
            ShowSpinner?.Invoke(true);
            _loadingService.Show(_localizationService.GetValue(CONTACTING_SERVER));
            var response = await _apiManager.GetWifiState(id);
            ShowSpinner?.Invoke(false);
            if (response.IsSuccessful && response.Data != null)
            {
                WifiNameOld = response.Data.WifiName;
                // WiFiState 0 and 1 map to the Not_Connected and Connected texts; any other value
                // leaves WifiState as it was.
                if (response.Data.WiFiState == 0)
                {
                    WifiState = _localizationService.GetValue("Not_Connected");
                }
                else if (response.Data.WiFiState == 1)
                {
                    WifiState = _localizationService.GetValue("Connected");
                }
            }
            // Raised whether or not the reply was usable.
            OnWiFi?.Invoke();
        }
        #endregion Other
    }
}
