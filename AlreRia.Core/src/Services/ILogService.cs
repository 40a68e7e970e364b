/*
 * Logging and analytics contract for app events: start-up, user identity, screen views, custom
 * events, exceptions, sign-up, login and device search. SetUserInfo and OpenScreen can carry
 * account details as an IAccountInfoData. Optional parameters default to null or to empty strings,
 * so callers can omit them.
 */
using AlreRia.Core.Data;
using System;
using System.Collections.Generic;

namespace AlreRia.Core.Services
{
    public interface ILogService
    {
        void Init();

        void SetUserInfo(IAccountInfoData accountData);

        void TestCrash();

        void OpenScreen(string screenName, string addInfo = null, IAccountInfoData accountData = null);

        void SendCustomEvent(string eventName, Dictionary<string, string> additionalParameters);

        void SendException(string logInfo, Exception exception = null);

        void SingUp(bool signUpSuccess, string userName, string email, string password = "", string exception = "");

        void Login(bool loginSuccess, string email, string password, string exception = "");

        void SearchAkita(string email, string sn, string message);
    }
}
