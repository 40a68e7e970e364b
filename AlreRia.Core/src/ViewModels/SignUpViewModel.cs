/*
 * Registers a user account for a device serial number, with optional Wi-Fi credentials. NextStep
 * validates the form, checks connectivity and EULA agreement, and stores the email in Constants.
 * When IsWifiChecked is set, it prompts for the current network's password, and that dialog's OK
 * button calls Connect. Otherwise it signs up directly with empty Wi-Fi fields. Both paths send a
 * UserRequest, toggle ShowSpinner around the call and time it. On success they persist the token
 * and a day value, set the sign-up flags in Constants and navigate to LearnVideoViewModel with
 * WifiName. GetCurrentNetwork and GetWifiNetworks build the Wifi label from the current SSID and
 * raise OnWifi.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;

namespace AlreRia.Core.ViewModels
{
	public class SignUpViewModel : BaseViewModel
	{
		private readonly IConnectData _connectData;
		private readonly IApiManager _apiManager;
		private readonly IGeolocationService _geolocationService;
		private readonly ILogglyService _logglyService;
		private readonly IKeyValueStorageService _keyValueStorageService;
		private readonly IWifiMonitorService _wifiMonitorService;
		private readonly ILocalizationService _localizationService;
		/// <summary>
		/// This fallback label is overwritten in Start with the localized value.
		/// </summary>
		private string _wifi = "Use your current WiFi ";
		/// <summary>
		/// The constructor sets this back to false, so the effective starting value is false.
		/// </summary>
		private bool _isTermsAgree = true;

		public Action<bool> OnTermAgree;
		public Action OnGPS;
		public Action OnWifi;
		/// <summary>
		/// Set to true when the Wi-Fi password dialog is confirmed, and reset to false when a
		/// sign-up attempt fails.
		/// </summary>
		public bool IsSend;
		/// <summary>
		/// Receives the failure header (the server message) of an unsuccessful sign-up.
		/// </summary>
		public Action<string> TrackEvent;
		/// <summary>
		/// Called with true before the sign-up request and with false once it returns.
		/// </summary>
		public Action<bool> ShowSpinner;
		public Action<string> ShowAlert;
		private readonly MvxCommand _openTermsCommand;
		const string EulaUrl = "http://eula-host.example/eula.html";
		public string WifiName;
		/// <summary>
		/// Created by GetPassword. Connect reads it, so Connect needs GetPassword to have run
		/// first.
		/// </summary>
		public WifiMonitorData SelectedNetwork;
		/// <summary>
		/// Chooses between the Wi-Fi password prompt and the direct sign-up branch in NextStep.
		/// </summary>
		public bool IsWifiChecked;

		public ICommand CloseCommand
		{
			get { return new MvxCommand(BackToMenu); }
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

		public string Email
		{
			get { return _email; }
			set { SetProperty(ref _email, value); }
		}

		public string Name
		{
			get { return _name; }
			set { SetProperty(ref _name, value); }
		}

		public string Password
		{
			get { return _password; }
			set { SetProperty(ref _password, value); }
		}

		public string ConfirmPassword
		{
			get { return _confirmPassword; }
			set { SetProperty(ref _confirmPassword, value); }
		}

		public bool IsEulAgree
		{
			get { return _isEulAgree; }
			set { SetProperty(ref _isEulAgree, value); }
		}

		public bool IsTermsAgree
		{
			get { return _isTermsAgree; }
			set { SetProperty(ref _isTermsAgree, value); }
		}

		private string _serialNumber;
		private string _email;
		private string _name;
		private string _password;
		private string _confirmPassword;
		private bool _isEulAgree;

		public SignUpViewModel(IConnectData connectData, IMessageService messageService, IApiManager apiManager,
			ILoadingService loadingService,IGeolocationService geolocationService, ILogglyService logglyService, ILocalizationService localizationService, IWifiMonitorService wifiMonitorService, IKeyValueStorageService keyValueStorageService, ILogService logService, IMixpanelService mixpanelService) : base(logService, messageService, loadingService, mixpanelService)
		{
			_connectData = connectData;
			_apiManager = apiManager;
			_geolocationService = geolocationService;
			_wifiMonitorService = wifiMonitorService;
			_localizationService = localizationService;
			_logglyService = logglyService;
			IsTermsAgree = false;
			_keyValueStorageService = keyValueStorageService;
		}
        public override void Start()
        {
            base.Start();
            // This writes the backing field directly, so no property-change notification is raised
            // for it.
            _wifi = _localizationService.GetValue("UseyourcurrentWiFi");
        }
		/// <summary>
		/// Builds SelectedNetwork from the current WifiName and passes it to the input dialog.
		/// Confirming the dialog marks a request as sent and calls Connect, which reads
		/// WifiPassword from that same object.
		/// </summary>
		private void GetPassword()
		{
			SelectedNetwork = new WifiMonitorData();
			SelectedNetwork.WifiName = WifiName;

			_messageService.ShowInputMessage(null, string.Format("{0} {1}", _localizationService.GetValue("Enter_password_for"), WifiName), new MessageButtonData(_localizationService.GetValue(OK),
				() =>
				{
					IsSend = true;
					Connect();
				}
			), null,SelectedNetwork);
		}

		private void SetPassword(WifiMonitorData selectedNetwork)
		{
			// This copies the credentials into process-wide Constants members.
			Constants.NetworkName = selectedNetwork.WifiName;
			Constants.NetworkPassword = selectedNetwork.WifiPassword;
		}

		private async void GetGeolocation()
		{
			await _geolocationService.GetDeviceLocation();
		}

		public bool GetAccessGeolocation()
		{
			var isGeolocationEnabled = _geolocationService.CheckAccessForGeoLocation();
			return isGeolocationEnabled;

		}

		// Обнаружение тебе сети Wi-Fi
		public async Task GetCurrentNetwork()
		{
			// The label is reset to its base text first, so repeated calls do not stack suffixes.
			// For a base label L and SSID HomeNet, the result is "L(HomeNet)".
			Wifi = _localizationService.GetValue("UseyourcurrentWiFi");

			try
			{
                await Task.Delay(1000);
				WifiName = _wifiMonitorService.GetCurrentSsid();
                // When the service returns the marker "5000", a localized warning is shown and
                // awaited, and the name is cleared, so the label ends in "()".
                if (WifiName == "5000")
                {
                    var hederMessage = _localizationService.GetValue(OOPPS);
                    var textMessage = _localizationService.GetValue("AKITAdoesntsupport5GHz");
                    var dialogButton = new MessageButtonData(_localizationService.GetValue(OK));                    
                    await _messageService.ShowMessageAsync(hederMessage, textMessage, false, false, dialogButton);
                    WifiName = "";

                }
                // This marker is replaced by a localized sentence, which then appears inside the
                // parentheses.
                if (WifiName == "NoConnected")
                {
                    WifiName = _localizationService.GetValue("YourmobiledeviceiscurrentlynotconnectedtoWiFi");                    
                }

                Wifi += "(" + WifiName + ")";
				OnWifi?.Invoke();
			}
			catch (Exception ex)
			{
				ExceptionHandling("Failed to Connect method in WifiMonitorViewModel", ex);
			}
		}
		public async Task GetWifiNetworks()
		{
            // Performs the same steps as GetCurrentNetwork; changes to one should be mirrored in
            // the other.
            Wifi = _localizationService.GetValue("UseyourcurrentWiFi");
            try
			{
				await Task.Delay(1000);
				WifiName = _wifiMonitorService.GetCurrentSsid();
				if (WifiName == "5000")
				{
                    var hederMessage = _localizationService.GetValue(OOPPS);
                    var textMessage = _localizationService.GetValue("AKITAdoesntsupport5GHz");
                    var dialogButton = new MessageButtonData(_localizationService.GetValue(OK));

					await _messageService.ShowMessageAsync(hederMessage, textMessage, false, false, dialogButton);
                    WifiName = "";
				}
				if (WifiName == "NoConnected")
				{
                    WifiName = _localizationService.GetValue("YourmobiledeviceiscurrentlynotconnectedtoWiFi");
                }

				Wifi += "(" + WifiName + ")";
				OnWifi?.Invoke();
			}
			catch (Exception ex)
			{
				ExceptionHandling("Failed to Connect method in WifiMonitorViewModel", ex);
			}
		}
		public async void ShowDialogGPS()
		{
			
			// OnGPS is raised only when the user presses the confirm button.
			await _messageService.ShowMessageAsync( _localizationService.GetValue("Attention"), _localizationService.GetValue("We_need_your_permission_to_allow_Akita_find_WiFi_network"),false,false,
				new MessageButtonData(_localizationService.GetValue(CONFIRM),()=>
				{
					OnGPS?.Invoke();
				})
				);
		}

        private async void NextStep()
        {
            // With IsWifiChecked false the else branch below signs up without Wi-Fi.
            if (!Validation() || !IsConnected(true)) return;

            if (!IsConnected(true)) return;

            // The dialog's button does nothing, and the method returns so no request is sent.
            if (!IsEulAgree)
            {
                await _messageService.ShowMessageAsync(_localizationService.GetValue(ERROR), _localizationService.GetValue("Please_review_and_approve_Terms"), false, false,
                    new MessageButtonData(_localizationService.GetValue(OK), () =>
                    {
                        return;
                    }));
                return;
            }
            // This is stored before branching, so it stays set even when sign-up later fails.
            Constants.UserEmail = Email;
            if (IsWifiChecked)
            {
                // The Wi-Fi branch ends here. The request is sent later by Connect, from the
                // dialog's OK button.
                GetPassword();
            }
            else
            {
                _connectData.SerialNumber = SerialNumber;

                var userRequest = new UserRequest
                {
                    Name = Name,
                    Email = Email,
                    AlreRiaDeviceSerialNumber = SerialNumber,
                    Password = Password,
                    WiFiName = "",
                    WiFiPassword = ""                    
                };

                ShowSpinner?.Invoke(true);
                StartTimeTracker();
                var response = await _apiManager.SignUp(userRequest);
                StopTimeTracker("SignUpViewT");
                ShowSpinner?.Invoke(false);

                var message = "";
                var header = "";
                var oneButton = false;
                var isCardView = false;
                MessageButtonData bottomButton = null;
                MessageButtonData errorButton = null;

                // The "Rate" entry is written before the response is checked, so it updates even
                // on failure. When empty it gets the day of the year (1 February gives "32");
                // otherwise its own value is written back.
                var showRate = _keyValueStorageService.GetValue("Rate");

                if (string.IsNullOrEmpty(showRate.Value)) {
                    int dayOfYear = DateTime.Now.Date.DayOfYear;
                    _keyValueStorageService.Set(dayOfYear.ToString(), "Rate");
                } else {
                    _keyValueStorageService.Set(showRate.Value, "Rate");
                }

                // A successful flag with null Data is still treated as a failure.
                if (!response.IsSuccessful || response.Data == null)
                {
                    _logService.SingUp(false, Name, Email, "", response.ToString());
                    FailResponseToLog(response);

                    // For "User already exists" the header shows that server text and the body is
                    // empty. Any other failure gets the localized serial-number hint as the body.
                    message = response.Message != "User already exists" ? _localizationService.GetValue("Check_devices_Serial_number_and_try_again") : "";
                    header = response.Message;
                    errorButton = new MessageButtonData(_localizationService.GetValue("Try_again"), () =>
                    {
                        return;
                    }); ;
					TrackEvent?.Invoke(header);
					IsSend = false;
                    await _messageService.ShowMessageAsync(header, message, oneButton, isCardView, errorButton, bottomButton);
                    return;
                }

                // The token is set on the retrieved entry and then persisted through Set.
                _keyValueStorageService.GetValue(TOKEN).Value = response.Data.Token;
                _keyValueStorageService.Set(response.Data.Token, TOKEN);
                _connectData.AlreRiaDeviceId = response.Data.AlreRiaDeviceId;

                Constants.IsSignUp = true;

                // Normal builds store the day of the month (1–31), while test builds store the
                // minute (0–59). At 14:07 on the 20th that gives "20" or "7".
                int today = !Constants.TestBuild ? DateTime.Today.Day : DateTime.Now.Minute;

                Constants.SignUp = true;
                _keyValueStorageService.GetValue(DATE).Value = today.ToString();
                _keyValueStorageService.Set(today.ToString(), DATE);

                _logService.SingUp(true, Name, Email, "", "");

                Dictionary<string, string> dictionary = new Dictionary<string, string>
                                {
                                    {"WifiName", WifiName }
                                };

                // WifiName is passed as-is, so it may be empty or null if no network lookup ran.
                ShowViewModel<LearnVideoViewModel>(dictionary);
            }
        }

		/// <summary>
		/// Mirrors the direct branch of NextStep but sends SelectedNetwork's credentials and does
		/// not touch the "Rate" entry. SelectedNetwork must already be set by GetPassword.
		/// </summary>
		public async void Connect()
		{
			_connectData.SerialNumber = SerialNumber;
			_connectData.WifiName = SelectedNetwork.WifiName;
			_connectData.WifiPassword = SelectedNetwork.WifiPassword;

			var userRequest = new UserRequest
			{
				Name = Name,
				Email = Email,
				AlreRiaDeviceSerialNumber = SerialNumber,
				Password = Password,
				WiFiName = SelectedNetwork.WifiName,
				WiFiPassword = SelectedNetwork.WifiPassword
			};

			ShowSpinner?.Invoke(true);
			StartTimeTracker();
			var response = await _apiManager.SignUp(userRequest);
			StopTimeTracker("SignUpViewT");
			ShowSpinner?.Invoke(false);

			var message = "";
            var header = "";
			var oneButton = false;
			var isCardView = false;
			MessageButtonData bottomButton = null;
			MessageButtonData errorButton = null;

			if (!response.IsSuccessful || response.Data == null)
			{
				// IsSend is cleared first so another attempt can be made after the error dialog.
				IsSend = false;
				_logService.SingUp(false, Name, Email, "", response.ToString());
				FailResponseToLog(response);

				message = response.Message != "User already exists" ? _localizationService.GetValue("Check_devices_Serial_number_and_try_again") : "";
				header = response.Message;
				errorButton = new MessageButtonData(_localizationService.GetValue("Try_again"), () =>
				{
					return;
				});;
				TrackEvent?.Invoke(header);
				await _messageService.ShowMessageAsync(header, message, oneButton, isCardView, errorButton, bottomButton);
				return;
			}

			_keyValueStorageService.GetValue(TOKEN).Value = response.Data.Token;
			_keyValueStorageService.Set(response.Data.Token, TOKEN);
			_connectData.AlreRiaDeviceId = response.Data.AlreRiaDeviceId;

			Constants.IsSignUp = true;

			int today = !Constants.TestBuild ? DateTime.Today.Day : DateTime.Now.Minute;

			Constants.SignUp = true;
			_keyValueStorageService.GetValue(DATE).Value = today.ToString();
			_keyValueStorageService.Set(today.ToString(), DATE);


            _logService.SingUp(true, Name, Email, "", "");

			Dictionary<string, string> dictionary = new Dictionary<string, string>
								{
									{"WifiName", WifiName }
								};
			ShowViewModel<LearnVideoViewModel>(dictionary);
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, showing one message. For
		/// example, a serial of "  " reports only the serial error, even if the email is also
		/// invalid.
		/// </summary>
		private bool Validation()
		{
			var validation = true;

			if (string.IsNullOrWhiteSpace(SerialNumber))
			{
				validation = false;
				_messageService.ShowMessage(_localizationService.GetValue(ERROR), _localizationService.GetValue("Serial_number_can_not_be_empty"));
				return validation;
			}

			if (!IsValidEmail(Email))
			{
				validation = false;
				_messageService.ShowMessage(_localizationService.GetValue(ERROR), _localizationService.GetValue("Invalid_email"));
				return validation;
			}

			if (string.IsNullOrWhiteSpace(Name))
			{
				validation = false;
				_messageService.ShowMessage(_localizationService.GetValue(ERROR), _localizationService.GetValue("Name_can_not_be_empty"));
				return validation;
			}

			// Whitespace-only or fewer than six characters fails, so "12345" is rejected and
			// "123456" passes.
			if (string.IsNullOrWhiteSpace(Password) || Password.Length < 6)
			{
				validation = false;
				_messageService.ShowMessage(_localizationService.GetValue(ERROR), _localizationService.GetValue("Password_must_be_more"));
				return validation;
			}

			// The comparison is exact and case-sensitive.
			if (Password != ConfirmPassword)
			{
				validation = false;
				_messageService.ShowMessage(_localizationService.GetValue(ERROR), _localizationService.GetValue("Non_match_passwords"));
				return validation;
			}

			return validation;
		}

	    private bool IsValidEmail(string email)
	    {
	        var regex = new System.Text.RegularExpressions.Regex(@"^[-a-zA-Z0-9!#$%&'*+/=?^_`{|}~]+(?:\.[-a-zA-Z0-9!#$%&'*+/=?^_`{|}~]+)*@(?:[-a-zA-Z0-9]([-a-zA-Z0-9]{0,61}[-a-zA-Z0-9])?\.)*(?:aero|arpa|asia|biz|cat|com|coop|edu|gov|info|int|jobs|mil|mobi|museum|name|net|org|pro|tel|travel|[a-zA-Z][a-zA-Z])$" ,System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace);
	        return  (!string.IsNullOrEmpty(email) && regex.IsMatch(email));
	    }

		 
		/// <summary>
		/// Packs the response text and app version into properties and hands them to the base
		/// overload under the "Check Serial Number" label.
		/// </summary>
		private void FailResponseToLog(ApiResponse<SendLoginRequest> apiResponse) {
		 	
				Dictionary<string, string> properties = new Dictionary<string, string>();
				properties.Add(RESPONSE, apiResponse.ToString());
				properties.Add("AppVersion", Constants.CurrentAppVersion);
				FailResponseToLog(properties , "Check Serial Number" );
            
		}

		#region Settings 
		private void SettingsClick()
		{
			try
			{
				// Failures to open device settings are routed to ExceptionHandling instead of
				// propagating.
				_geolocationService.OpenSettings();
			}
			catch (Exception ex)
			{
				ExceptionHandling("Failed to open geolocation settings in device", ex);
			}
		}
		#endregion
	}
}
