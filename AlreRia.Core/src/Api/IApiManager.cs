/*
 * Declares the asynchronous server API that the core code calls for device activation and state,
 * alerts, account and login, subscriptions, IoT devices, loyalty and diagnostics. Every member
 * returns a Task of ApiResponse, so callers await the call and then read the wrapped payload.
 * Members whose result carries no typed body use object as the payload type. The interface holds
 * no state, and nothing in it imposes an order on calls.
 */
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Data;
using System.Threading.Tasks;

namespace AlreRia.Core.Api
{
    public interface IApiManager
    {
        /// <summary>
        /// Takes the serial number, BSSID, network name and password, device id and location held
        /// in an IConnectData. GetDeviceState takes the same object.
        /// </summary>
        Task<ApiResponse<SendActivateDeviceResponse>> ActivateDevice(IConnectData connectData);
        Task<ApiResponse<WifiState[]>> GetDeviceState(IConnectData connectData);

        /// <summary>
        /// The status is a plain int, and AlertStatus numbers its states from 0 to 3, so a caller
        /// can cast one of them to pass here.
        /// </summary>
        Task<ApiResponse<AlertDto[]>> GetAlertsByCustomer(int status);
        Task<ApiResponse<AlertDto[]>> GetAlertsBySystem();
        Task<ApiResponse<object>> CallServiceProvider();
        Task<ApiResponse<object>> SendSeenRisks(string[] risks);

        Task<ApiResponse<AlreRiaDeviceDto[]>> GetAlreRiaDevices();

        /// <summary>
        /// Login and SignUp both return a SendLoginRequest payload, so the same code can read the
        /// result of either.
        /// </summary>
        Task<ApiResponse<SendLoginRequest>> Login(ILoginData loginData);
        /// <summary>
        /// GetAccountInfo and UpdateUserProfile both return GetBuildingsResponse, the type that
        /// IAccountInfoData.FillFromResponse accepts.
        /// </summary>
        Task<ApiResponse<GetBuildingsResponse>> GetAccountInfo();
        Task<ApiResponse<object>> Logout();
        Task<ApiResponse<GetBuildingsResponse>> UpdateUserProfile(string name);
        Task<ApiResponse<object>> ChangeUserPassword(string oldPassword, string newPassword);
        Task<ApiResponse<AkitaId>> CheckSerialNumber(string serialNumber);
        Task<ApiResponse<SendFbLoginRequest>> LoginFb(FacebookDto loginFbData);
        Task<ApiResponse<DeviceDto[]>> GetOtherDevicesDevices(bool isArchive);
        /// <summary>
        /// Takes the whole selected device rather than an id. The logs type is written with its
        /// namespace because no using imports it.
        /// </summary>
        Task<ApiResponse<Models.AlreRiaDevices.AlreRiaDeviceLogsDto[]>> GetAlreRiaDevicesLogs(AlreRiaDeviceDto selectedDevice);
        Task<ApiResponse<System.Collections.Generic.List<Models.Subscription.SubscriptionDto>>> GetSubscriptionsInfo();

        Task<ApiResponse<object>> ChangeWifiSettings(AlreRiaDeviceDto selectedDevice);
        /// <summary>
        /// AlertIgnore, AlertArchive, AlertUnignore and CallServiceProviderByAlertId take the alert
        /// id as an int, while SendLike and SendDisLike take it as a string.
        /// </summary>
        Task<ApiResponse<object>> AlertIgnore(int alertId);
        Task<ApiResponse<object>> AlertArchive(int alertId);
        Task<ApiResponse<object>> CallServiceProviderByAlertId(int alertId);

        Task<ApiResponse<StatisticsDto>> GetStatistics();

        Task<ApiResponse<object>> AlertUnignore(int alertId);
        Task<ApiResponse<object>> Purchase();
        Task<ApiResponse<SendLoginRequest>> SignUp(UserRequest request);
        Task<ApiResponse<object>> SendNotifyState(bool isAllowNotify);
        Task<ApiResponse<EULA[]>> GetEULA();
        Task<ApiResponse<object>> SendAgree(string id);
        Task<ApiResponse<object>> ResetPassword(string email);
        Task<ApiResponse<SubscriptionPlanModel[]>> GetPlans();
        Task<ApiResponse<WifiMonitorData>> GetWifiState(string id);
        Task<ApiResponse<object>> DeleteIotDevice(string id);
        Task<ApiResponse<object>> SetNewPassword(string email, string pass, string code);
        Task<ApiResponse<object>> RestoreIotDevice(string id);
        Task<ApiResponse<object>> SendSubscription(string plan, string token, string source, bool isSuccessful, string transactionData);
        Task<ApiResponse<BlackPorts[]>> GetBlackPorts();
        Task<ApiResponse<object>> SendOSVersion(string mobileDevicePlatform, string mobileAppVersion);
        Task<ApiResponse<AkitaTrack[]>> GetParcel(string email);
        Task<ApiResponse<object>> LoyaltiEarn(string type);
        Task<ApiResponse<object>> ScanIP(string email);
        Task<ApiResponse<object>> RenameIotDevice(string id, string name);
        Task<ApiResponse<object>> SendLike(string alertId);
        Task<ApiResponse<object>> SendDisLike(string alertId);

        Task<ApiResponse<object>> KeepAlive();
        Task<ApiResponse<object>> Rescan();

        Task<ApiResponse<EULA[]>> GetRates();
        Task<ApiResponse<Bands>> GetIotBand(string mac);
        Task<ApiResponse<AkitaStatus>> GetAlreRiaStates(string deviceId);
    }
}
