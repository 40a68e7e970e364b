/*
 * Checks a device serial number with the API. Depending on IsWifiChecked, it then either opens the
 * next setup screen or asks for a Wi-Fi password and sends the network settings. NextStep stores
 * the serial and the returned device id in the shared IConnectData, where Connect reads them back.
 * GetWifiNetworks fills WifiName, which GetPassword uses before its OK button calls Connect. The
 * view is driven through the public Action callbacks.
 */
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace AlreRia.Core.ViewModels
{
	public class DeviceSerialNumberViewModel : BaseViewModel
	{
		private readonly IApiManager _apiManager;
		private readonly IConnectData _connectData;
		private readonly IGeolocationService _geolocationService;
		private readonly ILogglyService _logglyService;
		private readonly IKeyValueStorageService _keyValueStorageService;
		private readonly IWifiMonitorService _wifiMonitorService;
		private readonly ILocalizationService _localizationService;
		private string _serialNumber;
		/// <summary>
		/// The constructor sets IsTermsAgree to false, so this initial true is replaced before use.
		/// </summary>
		private bool _isTermsAgree = true;
		private bool _isEulAgree;
		private string _wifi = "Use your current WiFi ";
		/// <summary>
		/// Set by InitFromBundle. Zero leads to LearnVideoViewModel, and any other value leads to
		/// ConnectingViewModel with AddAkita "1".
		/// </summary>
		private int _addAkita;
		private const string EulaUrl = "http://eula-host.example/eula.html";
		public string WifiName;
		public Action<bool> OnTermAgree;
		public Action OnWifi;
		public Action OnGPS;
		public Action<string> TrackEvent;
		public Action<bool> ShowSpinner;
		public Action<string> ShowAlert;
		public bool IsWifiChecked;
		/// <summary>
		/// Built by GetPassword and passed to the input dialog; Connect reads its name, password
		/// and Bssid.
		/// </summary>
		public WifiMonitorData SelectedNetwork;
		private MvxCommand _openTermsCommand;

		public ICommand CloseCommand
		{
			get { return new MvxCommand(BackToMenu); }
		}

		public ICommand ShowEulCommand
		{
			get { return new MvxCommand(ShowEul); }
		}

		public ICommand NextStepCommand
		{
			get { return new MvxCommand(NextStep); }
		}

		public string SerialNumber
		{
			get { return _serialNumber; }
			set { SetProperty(ref _serialNumber, value); }
		}

		public string Wifi
		{
			get { return _wifi; }
			set { SetProperty(ref _wifi, value); }
		}

		public bool IsTermsAgree
		{
			get { return _isTermsAgree; }
			set { SetProperty(ref _isTermsAgree, value); }
		}

		public bool IsEulAgree
		{
			get { return _isEulAgree; }
			set { SetProperty(ref _isEulAgree, value); }
		}

		public DeviceSerialNumberViewModel(IConnectData connectData, IMessageService messageService,
				IApiManager apiManager, ILoadingService loadingService, IGeolocationService geolocationService,
				IWifiMonitorService wifiMonitorService, IKeyValueStorageService keyValueStorageService,
				ILogglyService logglyService, ILogService logService, ILocalizationService localizationService, IMixpanelService mixpanelService)
			: base(logService, messageService, loadingService, mixpanelService)
		{
			_connectData = connectData;
			_apiManager = apiManager;
			_geolocationService = geolocationService;
			_keyValueStorageService = keyValueStorageService;
			_localizationService = localizationService;
			_logglyService = logglyService;
			IsTermsAgree = false;
			_wifiMonitorService = wifiMonitorService;
		}

		/// <summary>
		/// Reads the SSID after a one-second wait, builds the Wifi label and signals OnWifi.
		/// Exceptions go to ExceptionHandling rather than to the caller.
		/// </summary>
		public async Task GetWifiNetworks()
		{
			try
			{
				await Task.Delay(1000);
				WifiName = _wifiMonitorService.GetCurrentSsid();
				// Outside UI test builds, an SSID equal to this exact string shows the
				// AKITAdoesntsupport5GHz message and clears the name, so the label ends in "()".
				if (WifiName == "5000" && !Constants.UITestBuild)
				{
					await _messageService.ShowMessageAsync(_localizationService.GetValue(OOPPS), _localizationService.GetValue("AKITAdoesntsupport5GHz"), false, false, new MessageButtonData(_localizationService.GetValue(OK)));
					WifiName = "";
				}
				if (WifiName == "NoConnected")
				{
					WifiName = _localizationService.GetValue("YourmobiledeviceiscurrentlynotconnectedtoWiFi");
				}
				// For a network named HomeNet this gives the localized UseyourcurrentWiFi text
				// followed directly by "(HomeNet)".
				Wifi = _localizationService.GetValue("UseyourcurrentWiFi") + "(" + WifiName + ")";
				OnWifi?.Invoke();
			}
			catch (Exception ex)
			{
				ExceptionHandling("Failed to Connect method in WifiMonitorViewModel", ex);
			}
		}

		public override void Start()
		{
			base.Start();
			var properties = new Dictionary<string, string>();
			properties.Add("DeviceSerialNumberViewModel", "Start");
			_mixpanelService.Track("DeviceSerialNumber", properties);
		}

		public async void ShowDialogGPS()
		{
			await _messageService.ShowMessageAsync(
				_localizationService.GetValue("Attention"),
				_localizationService.GetValue("We_need_your_permission_to_allow_Akita_find_WiFi_network"),
				false,
				false,
				new MessageButtonData(_localizationService.GetValue(CONFIRM), () =>
				{
					OnGPS?.Invoke();
				}));

		}

		private async void NextStep()
		{
			// Nothing happens until there is a connection; without the Wi-Fi check the screen
			// closes and navigates without asking for a password.
			if (!IsConnected(true)) return;
			string title = "";
			string message = "";
			bool success = false;
			bool custom = false;
			MessageButtonData positive = null;
			MessageButtonData negative = null;
			// A blank serial skips the API call and falls through to the shared message at the
			// end.
			if (string.IsNullOrWhiteSpace(SerialNumber))
			{
				title = _localizationService.GetValue(ERROR) + "!";
				message = _localizationService.GetValue("Serial_number_can_not_be_empty");
			}
			else
			{
				// Without EULA agreement the method shows its own message and returns before the
				// shared message call.
				if (!IsEulAgree)
				{
					await _messageService.ShowMessageAsync(_localizationService.GetValue(ERROR),
						_localizationService.GetValue("You_should_give_agreement_to_the_EULA"), false, false,
						new MessageButtonData(_localizationService.GetValue(OK), () => { return; }));
					return;
				}
				// Stored before the API call, so the serial stays in the shared data even when the
				// check fails.
				_connectData.SerialNumber = SerialNumber;
				ShowSpinner?.Invoke(true);
				ApiResponse<AkitaId> response = await _apiManager.CheckSerialNumber(SerialNumber);
				ShowSpinner?.Invoke(false);
				// A failed call or a success without data both count as a bad serial. The attempt
				// is logged and the server message is shown with a Try again button.
				if (!response.IsSuccessful || response.Data == null)
				{
					_logService.SearchAkita("", SerialNumber, response.Message);
					title = _localizationService.GetValue("Check_devices_Serial_number_and_try_again");
					message = response.Message;
					positive = new MessageButtonData(_localizationService.GetValue("Try_again"), () => { return; });
					TrackEvent?.Invoke("Check device’s Serial number");
				}
				else
				{
					// Test builds store the minute and others the day of month: at 14:37 on the
					// 9th this gives "37" or "9" under DATE.
					var day = Constants.TestBuild ? DateTime.Now.Minute : DateTime.Today.Day;
					_connectData.AlreRiaDeviceId = response.Data.alreRiaDeviceId;
					_keyValueStorageService.GetValue(DATE).Value = day.ToString();
					if (IsWifiChecked)
					{
						GetPassword();
					}
					else
					{
						Close(this);

						if (_addAkita == 0)
						{
							ShowViewModel<LearnVideoViewModel>();
						}
						else
						{
							var parameters = new Dictionary<string, string>();
							parameters.Add("AddAkita", "1");
							ShowViewModel<ConnectingViewModel>(parameters);
						}
					}
					// Returning here means the closing message is shown only for a blank serial or
					// a failed check.
					return;
				}
			}
			await _messageService.ShowMessageAsync(title, message, success, custom, positive, negative);
		}
		/// <summary>
		/// Copies SelectedNetwork into the shared data and a DTO, sends ChangeWifiSettings, then
		/// navigates as NextStep does whatever the response. A null SelectedNetwork ends in
		/// ExceptionHandling.
		/// </summary>
		public async void Connect()
		{
			try
			{
				string title = "";
				string message = "";
				bool success = false;
				if (SelectedNetwork.Bssid != null)
				{
					// Drops the first seven characters and the last one: a 25-character Bssid
					// gives Substring(7, 17). A Bssid shorter than eight characters throws and is
					// caught below.
					_connectData.Bssid = SelectedNetwork.Bssid.Substring(7, SelectedNetwork.Bssid.Length - 8);
				}
				else
				{
					// The phone's network has no Bssid, so none of an earlier network is sent.
					_connectData.Bssid = null;
				}
				_connectData.WifiName = SelectedNetwork.WifiName;
				_connectData.WifiPassword = SelectedNetwork.WifiPassword;
				var data = new AlreRiaDeviceDto
				{
					WifiName = SelectedNetwork.WifiName,
					WifiPassword = SelectedNetwork.WifiPassword,
					AlreRiaDeviceId = _connectData.AlreRiaDeviceId,
					MacAddress = _connectData.Bssid
				};
				// Checked after the shared data is updated, so the chosen network is stored even
				// if no request is sent.
				if (!IsConnected(true)) return;
				ShowSpinner?.Invoke(true);
				ApiResponse<object> response = await _apiManager.ChangeWifiSettings(data);
				ShowSpinner?.Invoke(false);
				// A failed response only clears the network name and password in Constants;
				// navigation below still happens.
				if (!response.IsSuccessful)
				{
					Constants.NetworkName = "";
					Constants.NetworkPassword = "";
				}
				if (_addAkita == 0)
				{
					ShowViewModel<LearnVideoViewModel>();
				}
				else
				{
					var parameters = new Dictionary<string, string>();
					parameters.Add("AddAkita", "1");
					ShowViewModel<ConnectingViewModel>(parameters);
				}
			}
			catch (Exception ex)
			{
				ExceptionHandling("Failed to Connect method in WifiMonitorViewModel", ex);
			}
		}

		/// <summary>
		/// Starts a fresh SelectedNetwork with the current WifiName and hands it to the input
		/// dialog. Connect later reads the password from that same object.
		/// </summary>
		private void GetPassword()
		{
			SelectedNetwork = new WifiMonitorData();
			SelectedNetwork.WifiName = WifiName;
			_messageService.ShowInputMessage(null, string.Format("{0} {1}", _localizationService.GetValue("Enter_password_for"), WifiName),
				new MessageButtonData(_localizationService.GetValue(OK), () => { Connect(); }),
				null, SelectedNetwork);
		}
		private void ShowEul()
		{
			if (IsConnected(true))
			{
				ShowViewModel<EulaViewModel>();
			}
		}

		private void CancelClick()
		{
			Close(this);
			ShowViewModel<LearnVideoViewModel>();
		}

		/// <summary>
		/// A missing AddAkita key leaves _addAkita at 0, and a non-numeric value makes int.Parse
		/// throw FormatException.
		/// </summary>
		protected override void InitFromBundle(IMvxBundle parameters)
		{
			_addAkita = 0;
			if (parameters.Data.ContainsKey("AddAkita"))
			{
				_addAkita = int.Parse(parameters.Data["AddAkita"]);
			}
			base.InitFromBundle(parameters);
		}

		/// <summary>
		/// Packs the response text and app version into a dictionary and passes it to the base
		/// overload under "Check Serial Number".
		/// </summary>
		private void FailResponseToLog(ApiResponse<object> apiResponse)
		{
			var data = new Dictionary<string, string>();
			data.Add(RESPONSE, apiResponse.ToString());
			data.Add(APP_VERSION, Constants.CurrentAppVersion);

			FailResponseToLog(data, "Check Serial Number");
		}
	}
}
