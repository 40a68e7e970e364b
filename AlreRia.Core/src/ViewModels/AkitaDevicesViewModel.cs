/*
 * Loads the account's devices for display and routes device actions to other screens. Start
 * records the screen opening and calls GetDevices, which first fetches account info to refill
 * Constants.NoWifiMac and then fetches the device list, wraps each device in an
 * AlreRiaDeviceModel, sets its state and raises OnDevices so the view can redraw. The view
 * supplies ShowSpinner and OnDevices before the load finishes. SaveWifiChanges and
 * RestoreWifiParameters share the oldWifiName and oldWifiPassword fields, which SaveWifiChanges
 * clears whenever it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Api.Models.AlreRiaDevices;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.ViewModels
	{
	public class AkitaDevicesViewModel : BaseViewModel
	{
		private const string ALERT = "Alert";
		private readonly IApiManager _apiManager;
		private readonly ILocalizationService _localizationService;
		private readonly ILogglyService _logglyService;
		/// <summary>
		/// Built once in the constructor from the same services; OpenDeviceLog only hands it the
		/// selected device.
		/// </summary>
		private readonly AkitaDeviceLogViewModel _alreRiaDeviceLogViewModel;
		/// <summary>
		/// Holds the WiFi values written back into a device by RestoreWifiParameters or after a
		/// failed save; the finally block of SaveWifiChanges sets both fields to null.
		/// </summary>
		private string oldWifiName;
		private string oldWifiPassword;
		private AlreRiaDeviceModel[] _devicesCollection;
		/// <summary>
		/// Raised after DevicesCollection has been rebuilt and each device's state set.
		/// </summary>
		public Action OnDevices;
		/// <summary>
		/// Called with true before the requests and with false once the device response arrives or
		/// an exception is caught.
		/// </summary>
		public Action<bool> ShowSpinner;
		public IAccountInfoData AccountInfoData { get; set; }
		/// <summary>
		/// Each read of these properties builds a new MvxCommand.
		/// </summary>
		public ICommand CloseCommand => new MvxCommand(BackToMenu);
		public ICommand ShowDeviceSerialNumberCommand => new MvxCommand(ShowDeviceSerialNumber);
		public AlreRiaDeviceModel[] DevicesCollection
		{
			get { return _devicesCollection; }
			// SetProperty raises the change notification only when a different array is assigned.
			set { SetProperty(ref _devicesCollection, value); }
		}
		public AkitaDevicesViewModel(ILoadingService loadingService, IMessageService messageService, IApiManager apiManager, ILocalizationService localizationService, ILogglyService logglyService, ILogService logService, IMixpanelService mixpanelService) : base(logService, messageService, loadingService, mixpanelService)
		{
			_apiManager = apiManager;
			_localizationService = localizationService;
			_logglyService = logglyService;
			// Any exception while building the log view model is swallowed, leaving the field
			// unset.
			try
			{
				_alreRiaDeviceLogViewModel = new AkitaDeviceLogViewModel(loadingService, messageService, apiManager, localizationService, logglyService, logService, mixpanelService);
			}
			catch
			{
				// ignored
			}
		}
		public override void Start()
		{
			try
			{
				base.Start();
				// Paired with StopTimeTracker in GetDevices, which is reached only when the device
				// list loads.
				StartTimeTracker();
				var properties = new Dictionary<string, string>
				{
					{ "OpenScreen", "Start" }
				};
				_mixpanelService.Track("AkitaDevices", properties);
				GetDevices();
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Declared async void, so callers cannot await it; every exception is caught inside and
		/// also hides the spinner.
		/// </summary>
		public async void GetDevices()
		{
			try
			{
				if (!IsConnected())
					return;
				ShowSpinner?.Invoke(true);
				if (!IsConnected()) return;
				var accountInfo = await _apiManager.GetAccountInfo();
				// A new empty list replaces the old one on every call, before the response is
				// checked, so a failed account request leaves it empty.
				Constants.NoWifiMac = new List<string>();
				if (accountInfo.IsSuccessful)
				{
					if (accountInfo.Data != null)
					{
						if (accountInfo.Data.WiFiFailedDevices != null)
						{
							if (accountInfo.Data.WiFiFailedDevices.Length > 0)
							{
								// Entries are copied in order; duplicates are kept.
								for (int i = 0; i < accountInfo.Data.WiFiFailedDevices.Length; i++)
								{
									Constants.NoWifiMac.Add(accountInfo.Data.WiFiFailedDevices[i]);
								}
							}
						}
					}
				}
				// The device list is requested whether or not the account request succeeded.
				var response = await _apiManager.GetAlreRiaDevices();
				ShowSpinner?.Invoke(false);
				if (!response.IsSuccessful || response.Data == null)
				{
					FailResponseToLog(response);
					await _messageService.ShowMessageAsync(_localizationService.GetValue(OOPPS), response.Message, false, false);
				}
				else
				{
					// Each model receives this view model along with its device data.
					DevicesCollection = response.Data.Select(d => new AlreRiaDeviceModel(d, this)).ToArray();
					for (int i = 0; i < DevicesCollection.Length; i++)
					{
						// Null IsWiFiFailed gives NO_SHOW and true gives ON_NO_WIFI; for false the
						// state from the server stays unchanged.
						if (DevicesCollection[i].Dto.IsWiFiFailed == null)
						{
							DevicesCollection[i].Dto.State = DeviceState.NO_SHOW;
						}
						if (DevicesCollection[i].Dto.IsWiFiFailed == true)
						{
							DevicesCollection[i].Dto.State = DeviceState.ON_NO_WIFI;
						}
					}
					OnDevices?.Invoke();
					StopTimeTracker("AkitaDevicesViewT");
				}
			}
			catch (Exception ex)
			{
				ShowSpinner?.Invoke(false);
				ExceptionHandling("Failed to start SubscriptionInfoViewModel", ex);
			}
		}
		/// <summary>
		/// An empty WiFi name is rejected locally and the old values restored; otherwise the server
		/// request decides, and a failure also writes the old values back.
		/// </summary>
		public async void SaveWifiChanges(AlreRiaDeviceDto selectedDevice)
		{
			try
			{
				if (!IsConnected())
					return;
				var title = _localizationService.GetValue(OOPPS);
				var message = "";
				var success = false;
				var prop = new Dictionary<string, string>();
				if (string.IsNullOrEmpty(selectedDevice.WifiName))
				{
					message = _localizationService.GetValue("Wifi_name_cannot_be_empty");
					RestoreWifiParameters(selectedDevice);
					prop.Add("SaveWifiChanges", "Wifi name is empty");
					_mixpanelService.Track("AkitaDevices", prop);

				}
				else
				{
					var response = await _apiManager.ChangeWifiSettings(selectedDevice);
					if (!response.IsSuccessful)
					{
						FailResponseToLog(selectedDevice, response);
						message = response.Message;
						selectedDevice.WifiName = oldWifiName;
						selectedDevice.WifiPassword = oldWifiPassword;
					}
					else
					{
						title = _localizationService.GetValue(SUCCESS);
						message = "Wifi changed";
						success = true;
						prop.Add("SaveWifiChanges", selectedDevice.WifiName);
						_mixpanelService.Track("AkitaDevices", prop);
					}
				}
				// Reached on all three paths, with the success flag set only after the server
				// accepts the change.
				await _messageService.ShowMessageAsync(title, message, success, false);
			}
			catch (Exception ex)
			{
				ExceptionHandling("Failed to Change Wifi Settings", ex);
			}
			finally
			{
				// Cleared even after an exception, so later restores write nulls unless the fields
				// are set again.
				oldWifiName = null;
				oldWifiPassword = null;
			}
		}
		public async void ShowAktivatedMessage(AlreRiaDeviceDto selectedDevice)
		{
			var isAktivated = selectedDevice.ActivatedStatus == DeviceActivatedStatus.Activated;
			// An activated device gets an empty title; any other status gets the localized alert
			// title and an error message.
			var title = isAktivated ? "" : _localizationService.GetValue("ALERT");
			var message = isAktivated ? _localizationService.GetValue("Akita_is_activated") : _localizationService.GetValue("Something_was_wrong");
			MessageButtonData buttonOk = new MessageButtonData(_localizationService.GetValue(OK), () => { });
			await _messageService.ShowMessageAsync(title, message, isAktivated, false, buttonOk);
		}
		public void ChangeWifiParameters(AlreRiaDeviceDto selectedDevice)
		{
			// These global values are set before navigation so the WiFi screen can read them.
			Constants.IsAkitaWifi = true;
			Constants.AlreRiaDeviceId = selectedDevice.AlreRiaDeviceId;
			var parameter = new Dictionary<string, string>
			{
				{"Id",selectedDevice.AlreRiaDeviceId.ToString() },
				{"isFail",selectedDevice.IsWiFiFailed.ToString().ToLower() },
				{"Mac", selectedDevice.MacAddress }
			};
			ShowViewModel<ChangeWifiViewModel>(parameter);
		}
		public void RestoreWifiParameters(AlreRiaDeviceDto alreRiaDevice)
		{
			alreRiaDevice.WifiName = oldWifiName;
			alreRiaDevice.WifiPassword = oldWifiPassword;
		}
		public void ShowDeviceSerialNumber()
		{
			var parameter = new Dictionary<string, string>
			{
				{"AddAkita","1" }
			};
			ShowViewModel<DeviceSerialNumberViewModel>(parameter);
		}
		public void OpenDeviceLog(AlreRiaDeviceDto selectedDevice)
		{
			if (IsConnected())
			{
				_alreRiaDeviceLogViewModel.SetSelectedDto(selectedDevice);
			}
		}
		/// <summary>
		/// The parameters are built first; navigation happens only when connected.
		/// </summary>
		public void IotDevices(AlreRiaDeviceDto selectedDevice)
		{
			var parameter = new Dictionary<string, string>
			{
				{ "AlreRiaDeviceId", selectedDevice.AlreRiaDeviceId.ToString() }
			};
			if (IsConnected())
				ShowViewModel<IotDevicesViewModel>(parameter);
		}
		/// <summary>
		/// Both overloads attach the app version stored by the login screen; the WiFi overload also
		/// records the device.
		/// </summary>
		private void FailResponseToLog(Api.Models.ApiResponse<AlreRiaDeviceDto[]> response)
		{
			var param = new Dictionary<string, string>
			{
				{RESPONSE, response.ToString()},
				{APP_VERSION, Constants.CurrentAppVersion}
			};
			FailResponseToLog(param, "Get AlreRia Devices");
		}

		private void FailResponseToLog(AlreRiaDeviceDto selectedDevice, Api.Models.ApiResponse<object> response)
		{
			var param = new Dictionary<string, string>
			{
				{RESPONSE, response.ToString()},
				{DEVICE, selectedDevice.ToString()},
				{APP_VERSION, Constants.CurrentAppVersion}
			};
			FailResponseToLog(param, "Change Wifi Settings");
		}
	}
}
