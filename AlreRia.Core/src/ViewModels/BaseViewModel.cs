/*
 * Shared base for the app's view models. It keeps the injected log, message, loading and analytics
 * services, and defines string constants used as dialog text, log keys and storage keys. It also
 * offers helpers for connectivity checks, the no-internet overlay, screen-load timing and closing.
 * Connectivity is read from CrossConnectivity at the moment of each call. The overlay flag and the
 * stopwatch are static, so every view model shares them: one instance can hide an overlay another
 * showed, and StopTimeTracker reports the most recent StartTimeTracker call from any screen.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using Plugin.Connectivity;

namespace AlreRia.Core.ViewModels
{
    public abstract class BaseViewModel : MvxViewModel
    {
        internal const string YES = "Yes";
        internal const string NO = "No";
        internal const string OK = "OK";
        internal const string CANCEL = "Cancel";
        internal const string RETRY = "Retry";
        internal const string NEXT = "NEXT";
        internal const string BACK = "Back";
        internal const string SETTINGS = "Settings";
        internal const string SEND = "Send";
        internal const string DEVICE_SN = "Device serial number";
        internal const string APP_VERSION = "AppVersion";
        internal const string REASON = "Reason";
        internal const string USER = "User";
        internal const string USER_NAME = "User name";
        internal const string REQUEST = "Request";
        internal const string RESPONSE = "Response";
        internal const string DEVICE = "Device";
        internal const string SERVICE_PROVIDER_NAME = "Service Provider Name";
        internal const string SERVICE_PROVIDER_ID = "Service Provider Id";
        internal const string SELECTED_SERVICE_PROVIDER = "Selected service provider";
        internal const string EXCEPTION = "Exception";
        internal const string RESPONSE_MESSAGE = "Response Message";
        internal const string RISK_ID = "RiskId";
        internal const string PACKAGE_NAME = "PackageName";
        internal const string CONFIRM = "CONFIRM";

        internal const string SUCCESSFULLY = "Successfully!";
        internal const string SUCCESS = "Success";
        internal const string ERROR = "Error";
        internal const string OOPPS = "Oopps";
        internal const string TRY_AGAIN = "Try again";
        internal const string FAILED_TO_START = "Failed to start ";
        internal const string FAIL_GEOLOCATION = "Failed to get geolocation";
        internal const string NO_INTERNET_CONNECTION = "No internet connection. Please check";

        internal const string REQUEST_FAILED = "RequestFailed";
        internal const string LOADING_DEVICES = "LoadingDevices";
        internal const string LOADING = "Loading";
        internal const string SCANNING_NETWORKS = "Scanning networks...";
        internal const string CONTACTING_SERVER = "ContactingServer";
        internal const string SENDING_DATA = "SendingData";
        internal const string DATE = "Date";
        internal const string TOKEN = "token";
        internal const string IS_FIRST_START = "isFirstStart";

        protected readonly ILogService _logService;
        protected readonly IMessageService _messageService;
        protected readonly ILoadingService _loadingService;
        protected readonly IMixpanelService _mixpanelService;

        /// <summary>
        /// Static, so ShowNoInternet in any view model sees an overlay another one already showed
        /// and does not show a second one; HideNoInternet clears it.
        /// </summary>
        protected static bool _isLoadingShow = false;

		/// <summary>
		/// Shared by all instances; StartTimeTracker replaces it, and StopTimeTracker stops it but
		/// leaves it in place.
		/// </summary>
		private static Stopwatch _watch;

		public BaseViewModel(ILogService logService, IMessageService messageService, ILoadingService loadingService, IMixpanelService mixpanelService)
		{
			_logService = logService;
			_messageService = messageService;
			_loadingService = loadingService;
			_mixpanelService = mixpanelService;
		}


        public void HideNoInternet()
        {
            // Hide is called and the flag is cleared whether or not the overlay is currently
            // showing.
            _loadingService.Hide();
            _isLoadingShow = false;
        }

        public void ShowNoInternet()
        {
            if (!_isLoadingShow)
            {
                _loadingService.Show(NO_INTERNET_CONNECTION);

                _isLoadingShow = true;
            }
        }

		public void StartTimeTracker()
		{
			_watch = Stopwatch.StartNew();
		}

		/// <summary>
		/// Sends the elapsed milliseconds to analytics under the given view name; for example, 1250
		/// ms becomes the value "1250" under the key "Time loading screen". It does nothing if
		/// StartTimeTracker was never called. Because the stopwatch stays stopped, a repeat call
		/// reports the same time again.
		/// </summary>
		public void StopTimeTracker(string view)
		{
			if (_watch != null)
			{
				_watch.Stop();
				var elapsedMs = _watch.ElapsedMilliseconds;
				var dict = new Dictionary<string, string>();
				dict.Add($"Time loading screen", elapsedMs.ToString());
				_mixpanelService.Track(view, dict);
			}
		}

        /// <summary>
        /// Returns the current connection state. When offline with showError true, it starts the
        /// error dialog without waiting for it, so the caller gets false before the user dismisses
        /// the dialog.
        /// </summary>
        protected bool IsConnected(bool showError = true)
        {
            var conn = CrossConnectivity.Current.IsConnected;
            if (!conn)
            {
                if (showError)
                {
                    ShowNoInternetMessage();
                }

                return false;
            }
            else
            {
                return true;
            }
        }

        protected void ExceptionHandling(string title, Exception exception)
        {
            _logService.SendException(title, exception);
        }

        protected void BackToMenu()
        {
            Close(this);
        }

        /// <summary>
        /// The OK button's action is empty, so pressing it only dismisses the dialog.
        /// </summary>
        private async void ShowNoInternetMessage()
        {
            await _messageService.ShowMessageAsync(ERROR, NO_INTERNET_CONNECTION, false, false, 
                new MessageButtonData(OK, () => { }));
        }

        /// <summary>
        /// Sends the given details as a custom event whose name is built from requestName.
        /// </summary>
        protected void FailResponseToLog(Dictionary<string, string> exceptionInfo, string requestName)
        {
            _logService.SendCustomEvent($"Error: Failed to {requestName }request", exceptionInfo);
		}
        public void Close()
        {
            Close(this);
        }

        /// <summary>
        /// Gives the same answer as IsConnected(false): it reads the current connectivity and shows
        /// nothing.
        /// </summary>
        public bool CheckInet()
        {
            bool inet = CrossConnectivity.Current.IsConnected;
            if (!inet)
            {
                return false;
            }
            return true;
        }
    }
}
