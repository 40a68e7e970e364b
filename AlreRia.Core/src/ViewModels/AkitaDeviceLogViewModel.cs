/*
 * Shows the most recent status report of one device. SetSelectedDto stores the chosen device in
 * the shared Constants.Dto and navigates to this view model. Start then reads that device, shows a
 * loader and calls GetDeviceLogs, which fetches the device's logs through the API manager.
 * GetDeviceLogs maps the first entry into Log with readable values, raises OnLog, hides the loader
 * and shows a warning if the call failed or returned nothing. After the fetch, Start tracks an
 * analytics event.
 */
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Api.Models.AlreRiaDevices;
using AlreRia.Core.Api;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace AlreRia.Core.ViewModels
{
	public class AkitaDeviceLogViewModel : BaseViewModel
	{
		#region RelayCommands
		public ICommand CloseCommand => new MvxCommand(BackToMenu);
		#endregion

		#region Actions
		/// <summary>
		/// Raised after a fetch so the view can redraw from Log.
		/// </summary>
		public Action OnLog;
		#endregion

		#region Variables
		private readonly ILocalizationService _localizationService;
		private readonly ILogglyService _logglyService;
		private readonly IApiManager _apiManager;
		#endregion

		#region Properties
		public AlreRiaDeviceDto Dto
		{
			get { return _dto; }
			set
			{
				SetProperty(ref _dto, value);
			}
		}
		private AlreRiaDeviceDto _dto = new AlreRiaDeviceDto();

		public AlreRiaDeviceLogsDto Log
		{
			get { return _log; }
			set
			{
				SetProperty(ref _log, value);
			}
		}
		AlreRiaDeviceLogsDto _log;
		#endregion

		#region Main Functions
		public AkitaDeviceLogViewModel(ILoadingService loadingService, IMessageService messageService, IApiManager apiManager, ILocalizationService localizationService, ILogglyService logglyService, ILogService logService, IMixpanelService mixpanelService)
			: base(logService, messageService, loadingService, mixpanelService)
		{
			_apiManager = apiManager;
			_localizationService = localizationService;
			_logglyService = logglyService;
		}

		/// <summary>
		/// The device comes from Constants.Dto, so SetSelectedDto must run before this view model
		/// starts.
		/// </summary>
		public override async void Start()
		{
			base.Start();
			StartTimeTracker();

			_loadingService.Show(_localizationService.GetValue(LOADING));
			await GetDeviceLogs(Constants.Dto);

			Dictionary<string, string> eventAttributes = new Dictionary<string, string>();
			eventAttributes.Add("OpenScreen", "Start");

			_mixpanelService.Track("AkitaDeviceLog", eventAttributes);
		}

		public async Task GetDeviceLogs(AlreRiaDeviceDto selectedDevice)
		{
			try
			{
				// When offline, the method returns before any fetch, message or OnLog call.
				if (!IsConnected(true)) { return; }

				var response = await _apiManager.GetAlreRiaDevicesLogs(selectedDevice);
				string warningTitle = "";
				string warningText = "";
				MessageButtonData messageButton = null;

				// A failed response is logged and its message is kept for the warning, but the
				// method does not return here, so the data checks below still run.
				if (!response.IsSuccessful)
				{
					FailResponseToLog(selectedDevice, response);
					warningTitle = _localizationService.GetValue(OOPPS);
					warningText = response.Message;
				}

				// An empty array gets its own message, whose OK button closes this view. A null
				// Data skips both data branches.
				if (response.Data != null && response.Data.Length == 0)
				{
					warningTitle = _localizationService.GetValue("Last report");
					warningText = _localizationService.GetValue("Reportdataisempty");
					messageButton = new MessageButtonData(_localizationService.GetValue(OK), CloseView);
				}

				if (response.Data != null && response.Data.Length != 0)
				{
					// Only the first entry is shown. The date is converted to local time, and byte
					// counts are formatted by ConvertBytesSize.
					var log = response.Data[0];
					Log = new AlreRiaDeviceLogsDto()
					{
						AlreRiaDeviceLogId = log.AlreRiaDeviceLogId,
						Date = TimeZoneInfo.ConvertTime(log.Date, TimeZoneInfo.Local),
						CpuUsage = $"{log.CpuUsage} %",
						MacAddress = log.MacAddress,
						Ip = log.Ip,
						FreeDiskSpace = ConvertBytesSize(Convert.ToDouble(log.FreeDiskSpace)),
						FreeFlashSpace = ConvertBytesSize(Convert.ToDouble(log.FreeFlashSpace)),
						FreeMemory = ConvertBytesSize(Convert.ToDouble(log.FreeMemory)),
						Logs = string.Empty,
						Version = log.Version,
						WifiStrength = log.WifiStrength
					};
					OnLog?.Invoke();
				}

				//Show data and remove loader
				OnLog?.Invoke();
				StopTimeTracker("AkitaDeviceLogViewT");
				_loadingService.Hide();
				// The warning appears only after the loader is hidden, and only if one of the
				// branches above set its text.
				if (!string.IsNullOrEmpty(warningText))
					await _messageService.ShowMessageAsync(warningTitle, warningText, false, false, messageButton);
			}
			catch (Exception ex)
			{
				ExceptionHandling("Failed to get device logs", ex);
			}
		}

		public void SetSelectedDto(AlreRiaDeviceDto selectedDevice)
		{
			Constants.Dto = selectedDevice;
			ShowViewModel<AkitaDeviceLogViewModel>();
		}

		/// <summary>
		/// Bundles the response, the device and the app version, and passes them to the base
		/// class's dictionary overload.
		/// </summary>
		void FailResponseToLog(AlreRiaDeviceDto selectedDevice, ApiResponse<AlreRiaDeviceLogsDto[]> response)
		{
			var warn = new Dictionary<string, string>
				{
					{ RESPONSE, response.ToString() },
					{ DEVICE, selectedDevice?.ToString() },
					{ APP_VERSION, Constants.CurrentAppVersion }
				};
			FailResponseToLog(warn, "get device logs");
		}

		/// <summary>
		/// Divides by 1024 until the value drops below 1024, moving one unit up each time. For
		/// example, 1536 becomes 1.5 at order 1, giving "1.5 kB", and 500 stays "500 bytes".
		/// </summary>
		string ConvertBytesSize(double size)
		{
			string[] sizes = new[] { " bytes", " kB", " MB", " GB", " TB" };
			double sizeConvert = 1024;
			int order = 0;
			while (size >= sizeConvert)
			{
				size = size / sizeConvert;
				order++;
			}
			return Math.Round(size, 2) + sizes[order];
		}
		/// <summary>
		/// Used as the OK callback of the empty-report message.
		/// </summary>
		void CloseView()
		{
			Close(this);
		}
		#endregion
	}
}
