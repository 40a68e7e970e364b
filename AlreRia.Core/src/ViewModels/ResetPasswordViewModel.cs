/*
 * Collects an email and asks the API to reset that account's password. The Email setter keeps
 * EnableResetPasswordButton in step, so the button is enabled only for a non-empty address. Start
 * logs the screen and tracks it, and any exception goes to ExceptionHandling. On success
 * ResetPassword logs a custom event, closes this model, raises CloseView, navigates to
 * LoginWithEmailViewModel and then shows a success message. On failure it shows the server's
 * message under an error header.
 */
using System;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;

namespace AlreRia.Core.ViewModels
{
	public class ResetPasswordViewModel : BaseViewModel
	{
		private readonly IApiManager _apiManager;
		private readonly ILocalizationService _localizationService;
		private readonly ILogglyService _logglyService;
		private string _email;
		private bool _enableResetPasswordButton;

		public IAccountInfoData AccountInfoData { get; set; }
		/// <summary>
		/// Raised only after a successful reset, right after Close(this), so the platform view can
		/// dismiss itself.
		/// </summary>
		public Action CloseView;

		public ICommand CloseCommand
		{
			get { return new MvxCommand(BackToMenu); }
		}
		public ICommand ResetPasswordCommand
		{
			get { return new MvxCommand(ResetPassword); }
		}
        public string Email
		{
			get { return _email; }
			// The button flag is recomputed after every change, so setting null or "" disables the
			// button.
			set { SetProperty(ref _email, value); CheckEnableResetPasswordButton(); }
		}

		public bool EnableResetPasswordButton
		{
			get { return _enableResetPasswordButton; }
			set { SetProperty(ref _enableResetPasswordButton, value); }
		}


		public ResetPasswordViewModel(ILoadingService loadingService, IMessageService messageService, IApiManager apiManager,
			ILocalizationService localizationService, ILogglyService logglyService, ILogService logService, IAccountInfoData accountInfoData, IMixpanelService mixpanelService) : base(logService, messageService, loadingService, mixpanelService)
		{
			_apiManager = apiManager;
			_localizationService = localizationService;
			_logglyService = logglyService;
			AccountInfoData = accountInfoData as AccountInfoData;
		}

		public override void Start()
		{
			try
			{
				base.Start();
				_logService.OpenScreen("ResetPassword");
				_mixpanelService.Track("ResetPasswordView", new Dictionary<string, string> { { "ResetPasswordViewModel", "Start" } });
			}
			catch (Exception ex)
			{
				ExceptionHandling("Failed to start ResetPasswordViewModel", ex);
			}
		}

        public async void ResetPassword()
		{
			// When offline nothing is sent and no loading indicator is shown.
			if (!IsConnected(true)) return;
			_loadingService.Show(_localizationService.GetValue(CONTACTING_SERVER));

			var response =
				await _apiManager.ResetPassword(Email);

			// The indicator is hidden before any branching, so it is cleared for both success and
			// failure.
			_loadingService.Hide();
			_mixpanelService.Track("ResetPasswordView", new Dictionary<string, string> { { "ResetPassword", response.IsSuccessful.ToString() } });

			var successful = response.IsSuccessful;

			// On failure the dialog body is the server's own message text rather than a localized
			// string.
			var callText = successful ?
				_localizationService.GetValue("Your_password_has_been_reseted") :
				response.Message;

			var header = successful ? _localizationService.GetValue(SUCCESS) : _localizationService.GetValue(OOPPS);

			// Navigation happens before the message is awaited, so the result dialog appears over
			// the login screen.
			if (successful)
			{
				Dictionary<string, string> properties = new Dictionary<string, string>();
				properties.Add("User email", Email);
				properties.Add("AppVersion", Constants.CurrentAppVersion);
				_logService.SendCustomEvent("Event: Reset user password", properties);
				Close(this);
				CloseView?.Invoke();
				ShowViewModel<LoginWithEmailViewModel>();
			}

			await _messageService.ShowMessageAsync(header, callText, successful);
		}

		public void ReturnToLoginWithEmail()
		{
			_mixpanelService.Track("ResetPasswordView", new Dictionary<string, string> { { "ReturnToLoginWithEmail", "Click" } });
			Close(this);
			ShowViewModel<LoginWithEmailViewModel>();
		}

		private void CheckEnableResetPasswordButton()
		{
			// Only null and "" count as empty; "  " still enables the button.
			EnableResetPasswordButton = !string.IsNullOrEmpty(Email);
		}
	}
}
