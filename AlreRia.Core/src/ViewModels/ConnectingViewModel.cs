using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace AlreRia.Core.ViewModels
{
    public class ConnectingViewModel : BaseViewModel, IDisposable
    {
        #region Private fields
        private const int MaxTries = 8;
        private readonly ILocalizationService _localizationService;
        private readonly IConnectData _connectData;
        private readonly IApiManager _apiManager;
        private Timer _timer;
        private int _triesCount;
        private bool _connected;
        private readonly IKeyValueStorageService _keyValueStorageService;
        private WifiState[] _wifiList;
        private int _addAkita;
        public Action OnGetWifiList;
        public Action<string> TrackEvent;
        #endregion

        #region C-tor
        public ConnectingViewModel(IConnectData connectData, IApiManager apiManager, IMessageService messageService, ILocalizationService localizationService, IAccountInfoData accountInfoData, ILogService logService, IKeyValueStorageService keyValueStorageService, ILoadingService loadingService, IMixpanelService mixpanelService)
            : base(logService, messageService, loadingService, mixpanelService)
        {
            _connectData = connectData;
            _apiManager = apiManager;
            _localizationService = localizationService;
            _keyValueStorageService = keyValueStorageService;
            AccountInfoData = accountInfoData;
        }
        #endregion

        #region Lifecycle
        public override void Start()
        {
            base.Start();

            // Clears the shared flags so a previous session cannot stop polling or mark the device
            // connected.
            Constants.GetWifiList = false;
            Constants.ConnectAkita = false;
            //Set Eulas
            SetEula();

            // Polling runs on a separate task because RunGetDeviceState blocks on WaitOne.
            new Task(RunGetDeviceState).Start();
        }

        public void Dispose()
        {
            _timer?.Dispose();
        }

        #endregion

        #region Properties
        public IAccountInfoData AccountInfoData { get; set; }

        #region Commands
        public ICommand CloseCommand
        {
            get
            {
                return new MvxCommand(BackToMenu);
            }
        }
        #endregion
        #endregion

        #region Methods
        /// <summary>
        /// Set Eula Method
        /// </summary>
        private async void SetEula()
        {
            int date;
            if (Constants.TestBuild)
            {
                date = DateTime.Now.Minute;
            }
            else
            {
                date = DateTime.Today.Day;
            }
            // Stores the current day, or the minute in test builds, under DATE.
            _keyValueStorageService.GetValue(DATE).Value = date.ToString();

            ApiResponse<EULA[]> response = await _apiManager.GetEULA();

            if (response.IsSuccessful)
            {
                Constants.Eulas = response.Data;
            }

            // Accepts every EULA in Constants.Eulas. If the request fails, the list already there,
            // if any, is used.
            for (int i = 0; i < Constants.Eulas?.Length; i++)
            {
                await _apiManager.SendAgree(Constants.Eulas[i].Id.ToString());
            }
        }

        /// <summary>
        /// Run Get WiFi state in AutoResetEvent
        /// </summary>
        private void RunGetDeviceState()
        {
            var autoEvent = new AutoResetEvent(false);

            // Polls device state at once and then every 30 seconds. This thread blocks until a
            // callback sets autoEvent, then stops its own timer, not one a retry has started since.
            var timer = _timer = new Timer(GetDeviceState, autoEvent, TimeSpan.FromSeconds(0), TimeSpan.FromSeconds(30));

            autoEvent.WaitOne();
            timer.Dispose();

            // |= also sets _connected in UI test builds, so the activation is logged and the
            // screen closes even if the device never reported. The flag is then cleared for any
            // later run.
            if (_connected |= Constants.UITestBuild)
            {
                _connected = false;

                var data = new Dictionary<string, string>
                {
                    { USER_NAME, AccountInfoData.Name },
                    { APP_VERSION, Constants.CurrentAppVersion }
                };

                _logService.SendCustomEvent("Akita activated", data);

                Close(this);
                return;
            }
        }

        /// <summary>
        /// Get WiFi state
        /// </summary>
        /// <param name="state">Параметры</param>
        private async void GetDeviceState(Object state)
        {
            // The counter increments before the comparison, so a callback that arrives after
            // MaxTries does nothing. Callbacks may overlap, so each takes its own count at once;
            // the retry prompt shows only on the call that brings the count to MaxTries.
            var tries = Interlocked.Increment(ref _triesCount);
            if (tries > MaxTries + 1)
            {
                return;
            }

            // After the Wi-Fi list has been received once, further timer callbacks do nothing.
            if (Constants.GetWifiList)
            {
                return;
            }

            var autoEvent = (AutoResetEvent)state;

            try
            {
                var response = await _apiManager.GetDeviceState(_connectData);

                if (response.IsSuccessful && response.Data != null)
                {
                    _wifiList = response.Data;

                    // Sorts by descending signal before storing the list, which
                    // WifiMonitorViewModel reads from.
                    Array.Sort(_wifiList, (m, n) => n.Signal - m.Signal);
                    Constants.WifiList = _wifiList;

                    var data = new Dictionary<string, string>
                    {
                        { "AddAkita", _addAkita.ToString() },
                    };

                    // Stops further polling. RunGetDeviceState is still waiting on autoEvent
                    // unless ConnectAkita is set below.
                    _timer.Dispose();

                    //In case we add Akita, by default we have to show WiFi monitor
                    if (!Constants.ActivationAkita)
                    {
                        ShowViewModel<WifiMonitorViewModel>(data);
                    }
                    else
                    {
                        ShowViewModel<DeviceConnectedViewModel>();
                    }

                    Constants.GetWifiList = true;
                }

                OnGetWifiList?.Invoke();

                if (Constants.ConnectAkita)
                {
                    _connected = true;
                    autoEvent.Set();
                    return;
                }

                if (tries == MaxTries)
                {
                    TrackEvent?.Invoke(response.Message);
                    await _messageService.ShowMessageAsync(_localizationService.GetValue(OOPPS), response.Message,
                        false, false,
                        new MessageButtonData(_localizationService.GetValue(RETRY), RetrySelected),
                        null);
                    // Releases the waiting thread after the retry prompt. With _connected still
                    // false, the screen stays open.
                    autoEvent.Set();
                }
            }
            catch (Exception)
            {
                //This exception was added to handle case when we in offline mode, because our app will crash without handling
            }
        }

        /// <summary>
        /// Run Get Wifi State method, when user clicked on retry button
        /// </summary>
        private void RetrySelected()
        {
            // Resets the tries so that a new polling run gets the full MaxTries attempts.
            _triesCount = 0;
            new Task(RunGetDeviceState).Start();
        }

        /// <summary>
        /// Navigate to previous view and stop trying get wifi satate
        /// </summary>
        private void BackSelected()
        {
            Close(this);
            _triesCount = 0;
        }
        #endregion

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            _addAkita = 0;
            if (parameters.Data.ContainsKey("AddAkita"))
            {
                _addAkita = int.Parse(parameters.Data["AddAkita"]);
            }
            base.InitFromBundle(parameters);
        }

        #region LogToLoggly
        private void FailResponseToLog(ServiceProviderDto selectedService, ApiResponse<Object> response)
        {
            var data = new Dictionary<string, string>
            {
                { USER , AccountInfoData.Name },
                { SELECTED_SERVICE_PROVIDER, selectedService.Name },
                { RESPONSE, response.ToString() },
                { APP_VERSION, Constants.CurrentAppVersion }
            };

            FailResponseToLog(data, "Set Service Provider");
        }
        #endregion
    }
}
