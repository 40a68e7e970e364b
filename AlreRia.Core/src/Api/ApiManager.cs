/*
 * Sends the app's account, device, alert, subscription and password calls to a remote HTTP API and
 * hands each reply back as an ApiResponse. Every public method builds a request body or query
 * string and passes it to WrapRequest. WrapRequest picks the host, attaches the stored bearer
 * token, sends the request, and turns the status code and body into either data or error messages.
 * Three fields are shared across calls: the base Uri found through the account info call, the path
 * marked by _getAkitaUrl, and flags written to Constants. Failures are logged and returned rather
 * than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using AlreRia.Core.Data;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Services;
using MvvmCross.Plugins.Color;
using Newtonsoft.Json;
using MvvmCross.Core.ViewModels;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Api.Models.AlreRiaDevices;
using AlreRia.Core.Api.Models.Subscription;
using Marvin.JsonPatch;
using Plugin.LatestVersion;
using AlreRia.Core.Models;

namespace AlreRia.Core.Api
{
    public class ApiManager : MvxViewModel, IApiManager
    {
        /// <summary>
        /// Base address for relative paths. It stays null until GetAccountInfo or WrapRequest reads
        /// a Host from the account info reply, and then it is reused for every later relative
        /// request.
        /// </summary>
        Uri _apiBaseUri;
		// The hosts are settings (ALRERIA_API_HOST, ALRERIA_FUNCTIONS_HOST) that default to these.
		private static string _defaultHost => Environment.GetEnvironmentVariable("ALRERIA_API_HOST") ?? "https://mobile-api.example/";
		private static string _functionsHost => Environment.GetEnvironmentVariable("ALRERIA_FUNCTIONS_HOST") ?? "https://functions.example/";

		private readonly IProxyConfiguratorService _proxyConfiguratorService;
		private readonly IKeyValueStorageService _keyValueStorageService;
		private readonly IAppRunningStateService _appRunningStateService;
        private readonly ILogglyService _logglyService;

		/// <summary>
		/// Holds one path at a time; the last method to set it wins. After any successful request
		/// whose absolute Uri contains this text, WrapRequest sets Constants.ConnectAkita.
		/// </summary>
		private string _getAkitaUrl;
		
		/// <summary>
		/// HttpMethod's == compares method names, so this instance matches the PATCH test in
		/// WrapRequest even though it is a separate object.
		/// </summary>
		private readonly HttpMethod _httpPatchMethod = new HttpMethod("PATCH");

		public ApiManager(IProxyConfiguratorService proxyConfiguratorService,
            IKeyValueStorageService keyValueStorageService,
		    IAppRunningStateService appRunningStateService, ILogglyService logglyService)
        {
			_proxyConfiguratorService = proxyConfiguratorService;
			_keyValueStorageService = keyValueStorageService;
            _appRunningStateService = appRunningStateService;
            _logglyService = logglyService;
        }

        /// <summary>
        /// Registers a device with the serial, Wi-Fi name, password and location from connectData,
        /// and expects a response body back.
        /// </summary>
        public Task<ApiResponse<SendActivateDeviceResponse>> ActivateDevice(IConnectData connectData)
        {
            var request = new SendActivateDeviceRequest
            {
                SerialNumber = connectData.SerialNumber,
                WifiName = connectData.WifiName,
                WifiPassword = connectData.WifiPassword,
                Location = connectData.Location
            };

            // A comma in the location becomes a dot, so "32,08" is sent as "32.08"; a null or
            // empty location is left unchanged.
            if (!string.IsNullOrEmpty(request.Location))
            {
                request.Location = request.Location.Replace(",", ".");
            }
            return WrapRequest<SendActivateDeviceResponse>("api/v2/account/setAlreRiaDevice", HttpMethod.Post, request, 90, true);
        }

        /// <summary>
        /// Marks the state path first so that a successful reply sets Constants.ConnectAkita. The
        /// 270-second timeout is three times the 90 seconds used elsewhere.
        /// </summary>
        public Task<ApiResponse<WifiState[]>> GetDeviceState(IConnectData connectData)
        {
            _getAkitaUrl = "api/v2/account/AlreRiaDevices/"+ connectData.AlreRiaDeviceId + "/state";

            return WrapRequest<WifiState[]>("api/v2/account/AlreRiaDevices/" + connectData.AlreRiaDeviceId + "/state", HttpMethod.Get, null, 270, true);
        }

		/// <summary>
		/// The status integer goes into the query string unchanged.
		/// </summary>
		public Task<ApiResponse<AlertDto[]>> GetAlertsByCustomer(int status)
		{
			return WrapRequest<AlertDto[]>($"api/account/alerts?status={status}", HttpMethod.Get, null, 90, true);
		}

        public Task<ApiResponse<object>> CallServiceProvider()
        {
            return WrapRequest<object>("api/account/callServiceProvider", HttpMethod.Post, null, 90, false);
        }

		/// <summary>
		/// Shared pipeline behind every public call. The timeout is in seconds. When needContent is
		/// false, a 2xx reply counts as success without reading a body. Exceptions inside the try
		/// are caught, so callers get an ApiResponse with ErrorMessage set instead of a thrown
		/// error.
		/// </summary>
		private async Task<ApiResponse<T>> WrapRequest<T>(string url, HttpMethod method,
		                                                  object data = null, int timeout = 90, bool needContent = true)
		{
			var response = new ApiResponse<T>();

			try
			{
				if (string.IsNullOrWhiteSpace(url))
				{
					throw new ArgumentNullException(nameof(url));
				}
                // A new client is built on each call over the handler returned by the proxy
                // service, so the timeout and headers set below affect only this request.
                var httpHandler = _proxyConfiguratorService.Configure();
                var client = new HttpClient(httpHandler) { Timeout = TimeSpan.FromSeconds(timeout) };
                // The stored token is read on every call. An empty value means no Authorization
                // header is sent.
                var token = _keyValueStorageService.GetValue("token").Value;
				if (!string.IsNullOrEmpty(token))
				{
					client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
				}

				Uri uri;
				// A URL that is already absolute, such as the functions host calls, skips the
				// base-host lookup below entirely.
				if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
				{
					if (_apiBaseUri == null)
					{
						// This lookup uses the default host and the same client and token, and it
						// runs before the real request is sent.
						var webResponse = await client.GetAsync($"{_defaultHost}api/account/info");
						if (webResponse?.Content != null && webResponse.IsSuccessStatusCode)
						{
							var content = await webResponse.Content.ReadAsStringAsync();
							// If the info call fails or names no absolute Host, _apiBaseUri stays
							// null and the fallback below joins the url onto _defaultHost. The
							// lookup is then tried again on the next relative request.
							Uri.TryCreate(JsonConvert.DeserializeObject<GetBuildingsResponse>(content)?.Host, UriKind.Absolute, out _apiBaseUri);
						}
					}
					if (!Uri.TryCreate(_apiBaseUri, url, out uri) &&
					    !Uri.TryCreate(_defaultHost + url, UriKind.Absolute, out uri))
					{
						throw new FormatException("No host found");
					}
				}
				if (uri == null)
				{
					throw new FormatException("Failed to parse url");
				}
				// The Host header is set to match the chosen Uri's host.
				client.DefaultRequestHeaders.Host = uri.Host;

                HttpResponseMessage httpResponse;
                // POST, PUT and PATCH carry a JSON body, which is an empty string when data is
                // null. DELETE sends no body. Any other method is sent as a GET.
                if (method == HttpMethod.Post || method == HttpMethod.Put || method == _httpPatchMethod)
                {
                    var httpContent = new HttpRequestMessage(method, uri)
                    {
                        Content = new StringContent(data == null ? string.Empty : JsonConvert.SerializeObject(data),
                            Encoding.Unicode,
                            "application/json")
                    };
                    httpResponse = await client.SendAsync(httpContent);
                }
                else if (method == HttpMethod.Delete)
                {
                    httpResponse = await client.DeleteAsync(uri);
                }
                else
                {
                    httpResponse = await client.GetAsync(uri);
                }
                if (httpResponse != null && httpResponse.Content != null)
				{
					var responseContent = await httpResponse.Content.ReadAsStringAsync();

					if (httpResponse.IsSuccessStatusCode)
					{
					    // Only the presence of the X-Connected header matters; its value is not
					    // read.
					    foreach (var header in httpResponse.Headers)
					    {
                            if (header.Key == "X-Connected")
					        {
					            Constants.ActivationAkita = true;
					            break;
					        }
                        }

                        if (_getAkitaUrl != null && uri.ToString().Contains(_getAkitaUrl))
					    {
							Constants.ConnectAkita = true;
						}
                        // An empty body leaves Data at its default. With needContent true and a
                        // reference type T, this makes IsSuccessful false even on a 2xx status.
                        if (needContent && responseContent != null && responseContent.Length > 0)
						{
							response.Data = JsonConvert.DeserializeObject<T>(responseContent);
						}
						response.IsSuccessful = !needContent || response.Data != null;
					}
					else
                    {
						// The 401 handling runs only when a token was sent and the app is in the
						// foreground. A 401 without a token, or one received in the background,
						// returns with no error text set.
						if (httpResponse.StatusCode == System.Net.HttpStatusCode.Unauthorized && !string.IsNullOrEmpty(token))
						{
							var run = _appRunningStateService.GetRunningState();
							if (run == Models.AppRunningState.RunningState.Foreground)
							{
								// Re-checks the token with the info endpoint before acting. Only a
								// second 401 clears the token and closes the app; any other status
								// leaves the session alone.
								var res = await client.GetAsync($"{_defaultHost}api/account/info");
								if (res.StatusCode == System.Net.HttpStatusCode.Unauthorized)
								{
                                    var sendErrData = new Dictionary<string, string>
                                    {
                                        {"Url", uri.ToString()},
                                        { "AppVersion", Constants.CurrentAppVersion }
                                    };
                                    _logglyService.SendLog("Error: ", "Unauthorized request/responce", null, "Error information", sendErrData);

                                    token = string.Empty;
									// Empties the stored token so later calls go out without an
									// Authorization header.
									_keyValueStorageService.GetValue("token").Value = string.Empty;
                                    Constants.ForceCloseApp?.Invoke();
                                }
							}
						}
                        else if (httpResponse.StatusCode == System.Net.HttpStatusCode.Conflict)
						{
							response.ApiErrorMessage = "User already exists";
							response.ErrorMessage = "User already exists";
						}
                        else
                        if (httpResponse.StatusCode == System.Net.HttpStatusCode.NotFound && url.Contains("state"))
                        {
							response.ApiErrorMessage = "Activation taking it's time. Please stand by";
                            response.ErrorMessage = "Activation taking it's time. Please stand by";

                            await httpResponse.Content.ReadAsStringAsync();
						}
						else
						{
							// Other failures are read as a BaseResponse, whose error and Message
							// fields fill the two error texts. A body that doesn't parse into an
							// object leaves both texts unset.
							var responseObject = JsonConvert.DeserializeObject<BaseResponse>(responseContent);
							if (responseObject != null)
							{
								response.ApiErrorMessage = responseObject.error;
								response.ErrorMessage = responseObject.Message;
							}
							await httpResponse.Content.ReadAsStringAsync();
						}
					}
				}
			}
			catch (Exception e)
			{
                // IsSuccessful is not assigned on this path, so the response keeps whatever value
                // it had when created.
                response.ErrorMessage = e.Message;

                var sendErrData = new Dictionary<string, string>
                {
                    {"Exception", e.ToString() },
                    {"Url", _apiBaseUri?.ToString() + url},
                    { "AppVersion", Constants.CurrentAppVersion }
                };
                _logglyService.SendLog("Error: ", "Failed request/responce", null, "Error information", sendErrData);
            }

			return response;
		}

		public Task<ApiResponse<AlreRiaDeviceDto[]>> GetAlreRiaDevices()
		{
			return WrapRequest<AlreRiaDeviceDto[]>($"api/account/alreRiaDevices", HttpMethod.Get, null,
                                                   90, true);
		}

		/// <summary>
		/// Sends one JSON Patch document with two replace operations, for app version and platform,
		/// as a PATCH to the account.
		/// </summary>
		public Task<ApiResponse<object>> SendOSVersion(string mobileDevicePlatform, string mobileAppVersion)
		{
			var jsonPatchDocument = new JsonPatchDocument<MobileOSVersion>();
			jsonPatchDocument.Replace(e => e.MobileAppVersion, mobileAppVersion);
			jsonPatchDocument.Replace(e => e.MobileDevicePlatform, mobileDevicePlatform);

			return WrapRequest<object>($"api/account", _httpPatchMethod, jsonPatchDocument, 90, false);
		}

		/// <summary>
		/// Returns the task from WrapRequest directly. WrapRequest catches its own failures, so
		/// errors arrive inside the ApiResponse.
		/// </summary>
		public Task<ApiResponse<SendLoginRequest>> Login(ILoginData loginData)
		{
			var request = new SendLoginRequest
			{
				Email = loginData.Email,
				Password = loginData.Password
			};
            try
            {
                return WrapRequest<SendLoginRequest>($"api/account/login", HttpMethod.Post, request, 90, true);
            }
            catch (Exception)
            {
                throw;
            }
		}

		/// <summary>
		/// Always calls the default host by absolute URL, so it works before any base host is
		/// known. It then stores the returned Host as the base for relative paths.
		/// </summary>
		public async Task<ApiResponse<GetBuildingsResponse>> GetAccountInfo()
		{
			var response = await WrapRequest<GetBuildingsResponse>($"{_defaultHost}api/account/info", HttpMethod.Get, null, 90, true);
			if (!string.IsNullOrWhiteSpace(response?.Data?.Host))
			{
				// new Uri throws on a Host that is not a valid absolute URI. This line runs after
				// WrapRequest has returned, so that exception reaches the caller.
				_apiBaseUri = new Uri(response.Data.Host);
			}
			return response;
		}

		public Task<ApiResponse<object>> Logout()
		{
			return WrapRequest<object>($"api/account/logout", HttpMethod.Post, null, 90, false);
		}

		/// <summary>
		/// Reuses the profile request type, with the operation type placed in its Name field.
		/// </summary>
		public Task<ApiResponse<object>> LoyaltiEarn(string type)
		{
			var request = new UpdateUserProfileRequest
			{
				Name = type
			};
			return WrapRequest<object>($"api/me/loyalty-point-operations", HttpMethod.Post, request, 90, false);
		}

		/// <summary>
		/// Posts the serial number to the v2 device collection and reads back an AkitaId.
		/// </summary>
		public Task<ApiResponse<AkitaId>> CheckSerialNumber(string serialNumber)
		{
			var request = new RegisterAkitaFB
			{
				AlreRiaDeviceSerialNumber = serialNumber
			};
			return WrapRequest<AkitaId>($"api/v2/account/AlreRiaDevices", HttpMethod.Post, request, 90, true);
		}

		public Task<ApiResponse<GetBuildingsResponse>> UpdateUserProfile(string name)
		{
			var request = new UpdateUserProfileRequest
			{
				Name = name
			};
			return WrapRequest<GetBuildingsResponse>($"api/account", HttpMethod.Post, request, 90, true);
		}

		public Task<ApiResponse<object>> ChangeUserPassword(string oldPassword, string newPassword)
		{
			// Clears the flag before the request, then marks the password path. ConnectAkita
			// therefore ends up true only if this change succeeds.
			Constants.ConnectAkita = false;

			var request = new ChangeUserPasswordRequest
			{
				OldPassword = oldPassword,
				NewPassword = newPassword
			};
			_getAkitaUrl = "api/account/password";

			return WrapRequest<object>($"api/account/password", HttpMethod.Post, request, 90, false);
		}

		public Task<ApiResponse<SendFbLoginRequest>> LoginFb(FacebookDto loginData)
		{
			var request = new SendFbLoginRequest
			{
				Sn = loginData.Sn,
				Token = loginData.Token
			};

			return WrapRequest<SendFbLoginRequest>($"api/account/sn-login", HttpMethod.Post, request, 90, true);
		}

		/// <summary>
		/// isArchive picks between the plain device list and the list filtered with
		/// isarchived=true.
		/// </summary>
		public Task<ApiResponse<DeviceDto[]>> GetOtherDevicesDevices(bool isArchive)
		{
			if (!isArchive)
			{
				return WrapRequest<DeviceDto[]>($"api/account/devices", HttpMethod.Get, null, 90, true);
			}
			return WrapRequest<DeviceDto[]>($"api/account/devices?isarchived=true", HttpMethod.Get, null, 90, true);
		}

        public Task<ApiResponse<AlreRiaDeviceLogsDto[]>> GetAlreRiaDevicesLogs(AlreRiaDeviceDto selectedDevice)
        {
            // The MAC address is placed in the query as given.
            return WrapRequest<AlreRiaDeviceLogsDto[]>($"api/account/AlreRiaDeviceLogs?macAddress={selectedDevice.MacAddress}", HttpMethod.Get, null, 90, true);
        }

        public Task<ApiResponse<AkitaStatus>> GetAlreRiaStates(string deviceId)
		{
			return WrapRequest<AkitaStatus>($"api/account/AlreRiaDevices/{deviceId}/stats", HttpMethod.Get, null, 90, true);
		}

		public Task<ApiResponse<Bands>> GetIotBand(string mac)
		{
			// Goes to the functions host with an absolute URL, so the account base host is not
			// involved. The window is fixed at the last 5 hours.
			return WrapRequest<Bands>($"{_functionsHost}api/trafficReport/Sources?mac={mac}&lastXHours=5", HttpMethod.Get, null, 90, true);
		}

        public Task<ApiResponse<List<SubscriptionDto>>> GetSubscriptionsInfo()
        {
            return WrapRequest<List<SubscriptionDto>>($"api/account/subscriptions", HttpMethod.Get, null, 90, true);
        }

		/// <summary>
		/// Maps the device's Wi-Fi name, password and MAC address, the MAC sent as Bssid, into the
		/// request. needContent is true, so an empty reply body counts as a failure.
		/// </summary>
		public Task<ApiResponse<object>> ChangeWifiSettings(AlreRiaDeviceDto selectedDevice)
		{
			var request = new SendChangeWifiSettingsRequest
			{
				AlreRiaDeviceId = selectedDevice.AlreRiaDeviceId,
				Name = selectedDevice.WifiName,
				Password = selectedDevice.WifiPassword,
                Bssid = selectedDevice.MacAddress
			};
            return WrapRequest<object>($"api/account/AlreRiaDevices/WifiSettings", HttpMethod.Post, request, 90, true);
        }

        /// <summary>
        /// The ignore, archive, unignore and call-provider-by-alert calls all post with no body and
        /// treat any 2xx status as success.
        /// </summary>
        public Task<ApiResponse<Object>> AlertIgnore(int alertId)
        {
            return WrapRequest<object>($"api/account/Alerts/{alertId}/ignore", HttpMethod.Post, null, 90, false);
        }

        public Task<ApiResponse<Object>> AlertArchive(int alertId)
        {
            return WrapRequest<object>($"api/account/Alerts/{alertId}/archive", HttpMethod.Post, null, 90, false);
        }

		public Task<ApiResponse<Object>> CallServiceProviderByAlertId(int alertId)
        {
            return WrapRequest<object>($"api/account/callServiceProvider/{alertId}", HttpMethod.Post, null, 90, false);
        }

        public Task<ApiResponse<StatisticsDto>> GetStatistics()
        {
            return WrapRequest<StatisticsDto>($"api/account/statistics", HttpMethod.Get, null, 90, true);
        }

        public Task<ApiResponse<Object>> AlertUnignore(int alertId)
        {
            return WrapRequest<object>($"api/account/Alerts/{alertId}/unignore", HttpMethod.Post, null, 90, false);
        }

        public Task<ApiResponse<SendLoginRequest>> SignUp(UserRequest request)
        {
            return WrapRequest<SendLoginRequest>("api/v2/account/signup", HttpMethod.Post, request, 90, true);
        }

        /// <summary>
        /// The string array is serialized as a JSON array and sent with PUT.
        /// </summary>
        public Task<ApiResponse<object>> SendSeenRisks(string[] risks)
        {
            return WrapRequest<object>("api/account/alertcollections/is-shown", HttpMethod.Put, risks, 90, false);
        }

        /// <summary>
        /// PUT with null data, so the request body is an empty string.
        /// </summary>
        public Task<ApiResponse<object>> SendAgree(string id)
        {
            return WrapRequest<object>("api/account/terms/" + id, HttpMethod.Put, null, 90, false);
        }

        /// <summary>
        /// Sends the email in a ResetPasswordRequest to the functions host.
        /// </summary>
        public Task<ApiResponse<object>> ScanIP(string email)
        {
            var request = new ResetPasswordRequest
            {
                Email = email
            };
            return WrapRequest<object>($"{_functionsHost}api/scan-public-ips", HttpMethod.Post, request, 90, false);
        }

        public Task<ApiResponse<object>> Purchase()
        {
            return WrapRequest<object>("api/account/purchase", HttpMethod.Post, null, 90, false);
        }

        /// <summary>
        /// Forwards the plan id, the payment token, the source, the outcome flag and the raw
        /// transaction data in one payment record.
        /// </summary>
        public Task<ApiResponse<object>> SendSubscription(string plan, string token, string source, bool isSuccessful, string transactionData)
        {
            var request = new SubscriptionPayments
            {
                SubscriptionId = plan,
                Token = token,
                Source = source,
                IsSuccessful = isSuccessful,
                TransactionData = transactionData
            };
            return WrapRequest<object>($"api/account/payments", HttpMethod.Post, request, 90, false);
        }

        /// <summary>
        /// A single replace operation on AllowPushNotifications. needContent is true, so an empty
        /// reply body is reported as a failure.
        /// </summary>
        public Task<ApiResponse<object>> SendNotifyState(bool isAllowNotify)
        {
            var jsonPatchDocument = new JsonPatchDocument<AccountInfoDto>();
            jsonPatchDocument.Replace(e => e.AllowPushNotifications, isAllowNotify);

            return WrapRequest<object>($"api/account/", _httpPatchMethod, jsonPatchDocument, 90, true);
        }

        public Task<ApiResponse<WifiMonitorData>> GetWifiState(string id)
        {
            return WrapRequest<WifiMonitorData>($"api/account/AlreRiaDevices/WifiSettings?alreRiaDeviceId={id}", HttpMethod.Get, null, 90, true);
        }

		public Task<ApiResponse<AlertDto[]>> GetAlertsBySystem()
		{
			return WrapRequest<AlertDto[]>("api/account/alerts/system", HttpMethod.Get, null, 90, true);
		}

		public Task<ApiResponse<EULA[]>> GetEULA()
		{
			return WrapRequest<EULA[]>($"api/account/terms", HttpMethod.Get, null, 90, true);
		}

		public Task<ApiResponse<EULA[]>> GetRates()
		{
			return WrapRequest<EULA[]>($"api/account/rates", HttpMethod.Get, null, 90, true);
		}

		public Task<ApiResponse<BlackPorts[]>> GetBlackPorts()
		{
			return WrapRequest<BlackPorts[]>($"api/black-lists/ip-ports", HttpMethod.Get, null, 90, true);
		}

		public Task<ApiResponse<AkitaTrack[]>> GetParcel(string email)
		{
			// The email is escaped with Uri.EscapeDataString before it is added to the query.
			return WrapRequest<AkitaTrack[]>("api/parcels?email=" + Uri.EscapeDataString(email), HttpMethod.Get, null, 90, true);
		}

		public Task<ApiResponse<object>> ResetPassword(string email)
		{
			var request = new ResetPasswordRequest
			{
				Email = email
			};

			return WrapRequest<object>("api/account/reset-password", HttpMethod.Post, request, 90, false);
		}

		/// <summary>
		/// Sends the email, the new password and the code together in one request.
		/// </summary>
		public Task<ApiResponse<object>> SetNewPassword(string email, string pass, string code)
		{
			var request = new NewPasswordRequest
			{
				Email = email,
				Password = pass,
				Code = code
			};

			return WrapRequest<object>("api/account/new-password", HttpMethod.Post, request, 90, false);
		}

		public Task<ApiResponse<object>> SendLike(string alertId)
		{
			return WrapRequest<object>("api/account/alerts/" + alertId + "/like", HttpMethod.Post, null, 90, false);
		}

		public Task<ApiResponse<object>> SendDisLike(string alertId)
		{
			return WrapRequest<object>("api/account/alerts/" + alertId + "/dislike", HttpMethod.Post, null, 90, false);
		}

		/// <summary>
		/// The one caller that uses DELETE, which goes out with no body.
		/// </summary>
		public Task<ApiResponse<object>> DeleteIotDevice(string id)
		{
			return WrapRequest<object>("api/account/devices/" + id, HttpMethod.Delete, null, 90, false);
		}

		/// <summary>
		/// Patches IsArchived back to false to bring an archived device back into the active list.
		/// </summary>
		public Task<ApiResponse<object>> RestoreIotDevice(string id)
		{
			var jsonPatchDocument = new JsonPatchDocument<DeviceDto>();
			jsonPatchDocument.Replace(e => e.IsArchived, false);

			return WrapRequest<object>($"api/account/devices/{id}", _httpPatchMethod, jsonPatchDocument, 90, false);
		}

		/// <summary>
		/// Patches only the Name field of the device.
		/// </summary>
		public Task<ApiResponse<object>> RenameIotDevice(string id, string name)
		{
			var jsonPatchDocument = new JsonPatchDocument<DeviceDto>();
			jsonPatchDocument.Replace(e => e.Name, name);

			return WrapRequest<object>($"api/account/devices/{id}", _httpPatchMethod, jsonPatchDocument, 90, false);
		}

        public Task<ApiResponse<SubscriptionPlanModel[]>> GetPlans()
        {
            return WrapRequest<SubscriptionPlanModel[]>($"api/payments/plans", HttpMethod.Get, null, 90, true);
        }

        /// <summary>
        /// GET with needContent true, so success depends on the reply body deserializing to a
        /// non-null object.
        /// </summary>
        public Task<ApiResponse<object>> KeepAlive()
        {
            return WrapRequest<object>($"api/account/keep-alive", HttpMethod.Get, null, 90, true);
        }

        /// <summary>
        /// Posts with no body and treats any 2xx status as success.
        /// </summary>
        public Task<ApiResponse<object>> Rescan()
        {
            return WrapRequest<object>("api/account/alerts/rescan", HttpMethod.Post, null, 90, false);
        }
    }
}
