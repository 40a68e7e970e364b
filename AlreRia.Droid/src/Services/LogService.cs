/*
 * Sends crash reports and analytics events through Fabric's Crashlytics and Answers kits. Init
 * builds Fabric with both kits from the application context. Every public method except Init and
 * TestCrash calls Init first while the _isInit flag is still false, so callers need not initialize
 * it themselves. Each method then sets Crashlytics keys, or fills an Answers event with
 * attributes, and logs it.
 */
using System;
using System.Collections.Generic;
using Bindings.AnswersKit;
using Bindings.CrashlyticsKit;
using Bindings.FabricSdk;
using AlreRia.Core;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;
using Android.OS;
using Java.Lang;
using Android.Content;


namespace AlreRia.Droid.Services
{
    /// <summary>
    /// Log service.
    /// </summary>
    public class LogService : ILogService
    {
        /// <summary>
        /// Set only as the last step of Init, so if the build throws the flag stays false and the
        /// next call tries again.
        /// </summary>
        bool _isInit;
        public void Init()
        {
            Context context = Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;
            var builder = new Fabric.Builder(context);
            // Both kits are registered in one builder; the static Crashlytics and Answers calls in
            // the other methods rely on this setup.
            builder.Kits(new Crashlytics(), new Answers());
            builder.Debuggable(true);
            var fabric = builder.Build();
            // Fabric.With starts the built instance globally, so later static calls reach it.
            Fabric.With(fabric);

            _isInit = true;
        }

        /// <summary>
        /// Sets the user info.
        /// </summary>
        /// <returns>The user info.</returns>
        /// <param name="accountData">Account data.</param>
        public void SetUserInfo(IAccountInfoData accountData)
        {
            if (!_isInit)
                Init();

            // A null account skips the user identity, but the device keys below are still set.
            if (accountData != null)
            {
                Crashlytics.SetUserIdentifier(accountData.UserId);
                Crashlytics.SetUserName(accountData.Name);
                Crashlytics.SetUserEmail(accountData.Email);
            }

            // Android version and device details are attached as string keys, so later crash
            // reports carry them.
            Crashlytics.SetString("Android-SDK", Build.VERSION.Sdk);
            Crashlytics.SetString("Android-OS", Build.VERSION.Release);
            Crashlytics.SetString("Phone-Model", Build.Model);
            Crashlytics.SetString("Phone-Manufacturer", Build.Manufacturer);
            Crashlytics.SetString("Phone-Brand", Build.Brand);
            Crashlytics.SetString("Phone-Hardware", Build.Hardware);
            Crashlytics.SetString("Phone-Device", Build.Device);
        }

        /// <summary>
        /// Sends the custom event.
        /// </summary>
        /// <returns>The custom event.</returns>
        /// <param name="eventName">Event name.</param>
        /// <param name="additionalParameters">Additional parameters.</param>
        public void SendCustomEvent(string eventName, Dictionary<string, string> additionalParameters)
        {
            if (!_isInit)
                Init();

            var eventLog = new CustomEvent(eventName);

            // additionalParameters must not be null, because foreach over null throws; an empty
            // dictionary logs the event with no custom attributes.
            foreach (var additionalParameter in additionalParameters)
            {
                eventLog.PutCustomAttribute(additionalParameter.Key, additionalParameter.Value);
            }

            Answers.Instance.LogCustom(eventLog);
        }

        /// <summary>
        /// Open the screen.
        /// </summary>
        /// <returns>The screen.</returns>
        /// <param name="screenName">Screen name.</param>
        /// <param name="addInfo">Add info.</param>
        /// <param name="accountData">Account data.</param>
        public void OpenScreen(string screenName, string addInfo = null, IAccountInfoData accountData = null)
        {
            if (!_isInit)
                Init();

            var contentView = new ContentViewEvent();
            contentView.PutContentName(screenName);

            // The content type is set only when addInfo has text; null or empty leaves it out.
            if (!string.IsNullOrEmpty(addInfo))
                contentView.PutContentType(addInfo);

            // User name and email are added only when an account is passed.
            if (accountData != null)
            {
                contentView.PutCustomAttribute("User_name", accountData.Name);
                contentView.PutCustomAttribute("User_email", accountData.Email);
            }

            Answers.Instance.LogContentView(contentView);
        }

        /// <summary>
        /// Sings up.
        /// </summary>
        /// <returns>The up.</returns>
        /// <param name="signUpSuccess">Sign up success.</param>
        /// <param name="userName">User name.</param>
        /// <param name="email">Email.</param>
        /// <param name="password">Password.</param>
        /// <param name="exception">Exception.</param>
        public void SingUp(bool signUpSuccess, string userName, string email, string password = "", string exception = "")
        {
            if (!_isInit)
                Init();

            var signUpLog = new SignUpEvent();

            signUpLog.PutSuccess(signUpSuccess);
            signUpLog.PutCustomAttribute("User_name", userName);
            signUpLog.PutCustomAttribute("User_email", email);

            // The exception text is attached only for a failed sign-up; a successful one has no
            // Exception attribute.
            if (!signUpSuccess)
            {
                signUpLog.PutCustomAttribute("Exception", exception);
            }

            Answers.Instance.LogSignUp(signUpLog);
        }

        /// <summary>
        /// Searchs the akita.
        /// </summary>
        /// <param name="email">Email.</param>
        /// <param name="sn">Sn.</param>
        /// <param name="message">Message.</param>
        public void SearchAkita(string email, string sn, string message)
        {
            if (!_isInit)
                Init();

            var searchLog = new SearchEvent();

            // The message is recorded under the Exception attribute, next to the email and SN.
            searchLog.PutCustomAttribute("User_email", email);
            searchLog.PutCustomAttribute("SN", sn);
            searchLog.PutCustomAttribute("Exception", message);

            Answers.Instance.LogSearch(searchLog);
        }

        /// <summary>
        /// Logs a login attempt.
        /// </summary>
        /// <param name="loginSuccess">Login success.</param>
        /// <param name="email">Email.</param>
        /// <param name="password">Password.</param>
        /// <param name="exception">Exception.</param>
        public void Login(bool loginSuccess, string email, string password, string exception = "")
        {
            if (!_isInit)
                Init();

            var logInLog = new LoginEvent();
            logInLog.PutSuccess(loginSuccess);
            logInLog.PutCustomAttribute("User_email", email);

            // As with sign-up, the Exception attribute is added only when the login failed.
            if (!loginSuccess)
            {
                logInLog.PutCustomAttribute("Exception", exception);
            }

            Answers.Instance.LogLogin(logInLog);
        }

        /// <summary>
        /// Sends the log.
        /// </summary>
        /// <param name="logInfo">Log info.</param>
        /// <param name="exception">Exception.</param>
        public void SendException(string logInfo, System.Exception exception = null)
        {
            if (!_isInit)
                Init();

            // The text is always logged. The exception is added only when supplied, converted to a
            // Java Throwable for Crashlytics.
            Crashlytics.Log(logInfo);
            if (exception != null)
                Crashlytics.LogException(Throwable.FromException(exception));
        }

        /// <summary>
        /// Tests the crash.
        /// </summary>
        public void TestCrash()
        {
            // Throws a Java RuntimeException that nothing here catches, so it reaches the caller;
            // Init is not run first.
            throw new RuntimeException("This is a test crash");
        }
    }
}
