/*
 * Runs the login screen: it either skips login with a stored token or signs the user in through
 * Facebook. Start calls CheckAuth, which, when a token is stored, may fetch EULAs and then opens
 * either the EULA screen or the home screen. LoginFb trades a FacebookDto for a token, stores it,
 * records a first-login day, fetches account info and lets HandleLoginAsync choose whether the
 * serial number screen follows. _seenEULA starts true and only CheckDate can clear it, so
 * CheckAuth must await CheckDate before reading it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.ViewModels
{
	public class LoginPageViewModel : LoginBasePageViewModel
	{
		private readonly IKeyValueStorageService _keyValueStorageService;
		private readonly ILocalizationService _localizationService;
		private readonly ILogglyService _logglyService;
		private readonly IVersionService _versionService;
		private readonly IMvxNavigationService  _navigationService;

		/// <summary>
		/// Set to false only when the server returns a non-empty EULA list.
		/// </summary>
		private bool _seenEULA = true;
		private string _email = "test ios";
		private string _password;
		public Action CloseView;
		public Action<string> TrackFB;
		private StringBuilder _trackEmail;
		public ICommand SignUpCommand => new MvxCommand(SignUp);
		public ICommand LoginEmailCommand => new MvxCommand(LoginEmail);
		public string Email
		{
			set { SetProperty(ref _email, value); }
			get { return _email; }
		}

		public string Password
		{
			set { SetProperty(ref _password, value); }
			get { return _password; }
		}
		public LoginPageViewModel(ILoadingService loadingService, IMessageService messageService, IApiManager apiManager, IKeyValueStorageService keyValueStorageService, ILocalizationService localizationService, ILogglyService logglyService, IAccountInfoData accountInfoData, ILogService logService, IVersionService versionService, IPushNotificationService pushNotificationService, IMixpanelService mixpanelService) : base(logService, messageService, loadingService, apiManager, accountInfoData, pushNotificationService, mixpanelService)
		{
			_keyValueStorageService = keyValueStorageService;
			_localizationService = localizationService;
			_logglyService = logglyService;
			_versionService = versionService;
		}

		public override void Start()
		{
			try
			{
				base.Start();
				_logService.OpenScreen("Login page", null, null);
				CheckAuth();
				// Subscribed on every Start; CloseModel takes the handler off again.
				Constants.CloseApp += CloseModel;
				// Stored globally because the logging helpers here and in other view models read
				// it.
				Constants.CurrentAppVersion = _versionService.GetCurrentAppVersion(_localizationService.GetValue(PACKAGE_NAME));
			}
			catch (Exception ex)
			{
				ExceptionHandling("Failed start Login page", ex);
			}
		}
		public async void LoginFb(FacebookDto facebookDto)
		{
			// A null DTO ends the call with no spinner or message.
			if (facebookDto == null)
				return;
			_loadingService.Show(_localizationService.GetValue(CONTACTING_SERVER));
			var loginResponse = await ApiService.LoginFb(facebookDto);
			_loadingService.Hide();
			// Used only by the failure and empty-token paths; the successful path returns before
			// the message.
			var title = _localizationService.GetValue(OOPPS);
			var message = "";
			if (!loginResponse.IsSuccessful)
			{
				message = loginResponse.Message;
				FailResponseToLog(loginResponse);
			}
			else if (string.IsNullOrEmpty(loginResponse.Data.Token))
			{
				message = _localizationService.GetValue("Please_try_again_or_follow_the_authorization");
			}
			else
			{

				_logService.SendCustomEvent("Event: Login with FB", new Dictionary<string, string>());
				_keyValueStorageService.GetValue(IS_FIRST_START);
				var storedToken = _keyValueStorageService.GetValue(TOKEN);
				// The retrieved entry's Value is replaced with the new token, and the token is
				// also written through Set under TOKEN.
				storedToken.Value = string.Empty;
				storedToken.Value = loginResponse.Data.Token;
				_keyValueStorageService.Set(loginResponse.Data.Token, TOKEN);
				var rate = _keyValueStorageService.GetValue("Rate");
				// Only the first stored value is ever computed: for example, logging in on
				// February 1 stores "32", and later logins write that same value back.
				if (string.IsNullOrEmpty(rate.Value))
				{
					var date = DateTime.Now;
					date = date.Date;
					var dayOfYear = date.DayOfYear;
					_keyValueStorageService.Set(dayOfYear.ToString(), "Rate");
				}
				else
					_keyValueStorageService.Set(rate.Value, "Rate");
				var apiResponse = await ApiService.GetAccountInfo();
				// The predicate is true for a successful, non-new account; a false result opens
				// the serial number screen before this view closes.
				var hasStudies = await HandleLoginAsync(apiResponse, v => v.IsSuccessful && !v.Data.IsNew);
				if (!hasStudies)
				{
					ShowViewModel<DeviceSerialNumberViewModel>();
				}
				Close(this);
				CloseView?.Invoke();

				return;
			}
			await _messageService.ShowMessageAsync(title, message, false, false);

		}
		private bool IsValidEmail(string email)
		{
			string regex = @"^[-a-zA-Z0-9!#$%&'*+/=?^_`{|}~]+(?:\.[-a-zA-Z0-9!#$%&'*+/=?^_`{|}~]+)*@(?:[-a-zA-Z0-9]([-a-zA-Z0-9]{0,61}[-a-zA-Z0-9])?\.)*(?:aero|arpa|asia|biz|cat|com|coop|edu|gov|info|int|jobs|mil|mobi|museum|name|net|org|pro|tel|travel|[a-zA-Z][a-zA-Z])$";
			Regex pattern = new Regex(regex, RegexOptions.IgnorePatternWhitespace);
			return !String.IsNullOrEmpty(email) && pattern.IsMatch(email);
		}

		public void SavePhotoUrl(string url)
		{
			// Only the entry's Value is changed; no Set call follows.
			var photoUrl = _keyValueStorageService.GetValue("photo");
			photoUrl.Value = url;
		}
		public bool IsTokenEmpty()
		{
			// Relies on the entry type's string conversion; null or empty means no stored token.
			var token = (string)_keyValueStorageService.GetValue(TOKEN);
			return string.IsNullOrEmpty(token);
		}
		/// <summary>
		/// Dictionary.Add throws if the two keys match each other or the app version key.
		/// </summary>
		public void SendLog(string key1, string value1, string key2, string value2)
		{
			var param = new Dictionary<string, string>();
			param.Add(key1, value1);
			param.Add(key2, value2);
			param.Add(APP_VERSION, Constants.CurrentAppVersion);
			_logService.SendCustomEvent("Error: Failed to login with Facebook", param);
		}
		private void FailResponseToLog(ApiResponse<SendFbLoginRequest> apiResponse)
		{
			var param = new Dictionary<string, string>
			{
				{RESPONSE, apiResponse.ToString()},
				{APP_VERSION, Constants.CurrentAppVersion}
			};
			_logService.SendCustomEvent("Error: ChechAuth method failed", param);
		}
		private void CloseModel()
		{
			// Removes itself so a later CloseApp does not reach this closed view.
			Constants.CloseApp -= CloseModel;
			Close(this);
		}
		private void SignUp()
		{
			ShowViewModel<SignUpViewModel>();
		}
		private void LoginEmail()
		{
			Close(this);
			CloseView?.Invoke();
			ShowViewModel<LoginWithEmailViewModel>();

		}

		/// <summary>
		/// Only a successful response with a non-empty array replaces Constants.Eulas and marks the
		/// EULA as unseen.
		/// </summary>
		private async Task CheckDate()
		{
			_loadingService.Show(_localizationService.GetValue(CONTACTING_SERVER));
			var apiResponse = await ApiService.GetEULA();
			_loadingService.Hide();
			if (apiResponse.IsSuccessful)
			{
				if (apiResponse.Data != null)
				{
					if (apiResponse.Data.Length != 0)
					{
						Constants.Eulas = apiResponse.Data;
						_seenEULA = false;
					}
				}
			}
		}
		/// <summary>
		/// Without a stored token it only records the page view and leaves the user on the login
		/// screen.
		/// </summary>
		private async void CheckAuth()
		{
			try
			{
				var token = _keyValueStorageService.GetValue(TOKEN).Value;
				var param = new Dictionary<string, string>();
				if (string.IsNullOrEmpty(token))
				{
					param.Add("Token", "null");
				}
				else
				{
					param.Add("Token", "present");
				}
				_mixpanelService.Track("Login page View", param);
				if (string.IsNullOrEmpty(token))
					return;

				var isFirstStart = _keyValueStorageService.GetValue(IS_FIRST_START);
				// Any non-empty stored value triggers the EULA check, including the "false"
				// written below.
				if (!String.IsNullOrEmpty(isFirstStart))
				{
					await CheckDate();
				}
				if (!_seenEULA)
				{
					// Returns without closing the view or updating the first-start flag.
					ShowViewModel<EulaViewModel>();
					return;
				}
				CloseView?.Invoke();
				_keyValueStorageService.GetValue(IS_FIRST_START).Value = "false";
				_keyValueStorageService.Set("false", IS_FIRST_START);
				ShowViewModel<HomeViewModel>();
			}
			catch (Exception ex)
			{
				ExceptionHandling("ChechAuth method failed", ex);
			}
		}
	}
}
