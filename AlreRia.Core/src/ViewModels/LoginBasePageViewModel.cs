/*
 * Completes a login after authentication. It fetches account info when none is supplied, checks it
 * with a validity predicate, copies it into the shared AccountInfoData, registers push
 * notifications keyed by the user id, and navigates to HomeViewModel. The bool result tells the
 * caller whether that whole sequence ran.
 */
using System.Threading.Tasks;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using System;
using System.Collections.Generic;

namespace AlreRia.Core.ViewModels
{
    public class LoginBasePageViewModel : BaseViewModel
    {
        protected readonly IApiManager ApiService;
        protected readonly IAccountInfoData AccountInfoData;
        private readonly IPushNotificationService _pushNotificationService;

        public LoginBasePageViewModel(
                    ILogService logService,
                    IMessageService messageService,
                    ILoadingService loadingService,
                    IApiManager apiManager,
                    IAccountInfoData accountInfoData,
                    IPushNotificationService pushNotificationService,
            IMixpanelService mixpanelService
                ) : base(logService, messageService, loadingService, mixpanelService)
        {
            _pushNotificationService = pushNotificationService;
            ApiService = apiManager;
            AccountInfoData = accountInfoData;
        }

        /// <summary>
        /// Common login logic. 
        /// Receives existing AccountInfo as a parameter to save another request
        /// Then default check that user have valid account info 
        /// After we get account info, registers push notifications and starts HomeViewModel
        /// </summary>
        /// <returns>true if the common login logic completed</returns>
        public async Task<bool> HandleLoginAsync(ApiResponse<GetBuildingsResponse> accountInfo = null, Predicate<ApiResponse<GetBuildingsResponse>> isValid = null)
        {
            // When offline, it returns false without making any request.
            if (!IsConnected(false))
            {
                return false;
            }

            try
            {
                // Only a null argument triggers a new request, so a caller that already holds a
                // response avoids a second call.
                accountInfo = accountInfo ?? await ApiService.GetAccountInfo();
                isValid = isValid ?? _isAccountInfoValid;

                // With the default predicate, a failed response or one with null Data is logged
                // along with the response text and returns false without navigating.
                if (!isValid(accountInfo))
                {
                    var logData = new Dictionary<string, string>
                    {
                        {Constants.Logs.RESPONSE, accountInfo.ToString()}
                    };
                    _logService.SendCustomEvent(
                        "Error: Failed to get Account Info after login, common login logic won't executed", logData);
                    return false;
                }
                AccountInfoData.FillFromResponse(accountInfo.Data);
                _logService.SetUserInfo(AccountInfoData);

                // The token is the user id and is set before registration. UI test builds skip
                // Register but still send the success event.
                _pushNotificationService.Token = AccountInfoData.UserId;
                if (!Constants.UITestBuild)
                {
                    _pushNotificationService.Register();
                }
                _logService.SendCustomEvent("Success: Push notification service is registered with token: ",
                    new Dictionary<string, string> { { "Token", _pushNotificationService.Token } });

                _logService.OpenScreen("Home");
                ShowViewModel<HomeViewModel>();
            }
            catch (Exception e)
            {
                // Any exception, including one from the account-info request, is reported through
                // ExceptionHandling and yields false.
                ExceptionHandling("Failed to execute common login logic", e);
                return false;
            }

            return true;
        }

        /// <summary>
        /// The default validity rule requires a successful response with non-null Data.
        /// </summary>
        private readonly Predicate<ApiResponse<GetBuildingsResponse>> _isAccountInfoValid =
            v => v.IsSuccessful && v.Data != null;
    }
}
