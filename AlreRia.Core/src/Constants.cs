/*
 * Holds app-wide settings, session values, platform callbacks and the Wi-Fi scan as static fields,
 * plus one date-to-Unix-time helper. Screens and platform code read and write these fields
 * directly, so whatever value was set last is what the next reader sees. The Wi-Fi change screen,
 * for example, publishes its sorted scan into WifiList and clears IsAkitaWifi after a successful
 * change. The Action fields start null and must be assigned before anyone invokes them. The nested
 * classes re-export BaseViewModel constants under other names.
 */
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Alerts;
using System;
using System.Collections.Generic;

namespace AlreRia.Core
{
    /// <summary>
    /// App-wide mutable state shared between screens and platform code; nothing here is
    /// synchronised.
    /// </summary>
    public static class Constants
    {
        #region application

        public const string ForServiceProviders = "for Service Providers";

        public const string MixpanelID = "YOUR_MIXPANEL_TOKEN";
        public static bool IsTermsAgree = false;
        public static bool ConnectAkita = false;
        public static string NetworkName;
        public static string NetworkPassword;
        public static AlreRiaDeviceDto Dto = null;
        public static string CurrentAppVersion = string.Empty;
        public static string NotificationTag;
        public static Action CloseApp;
        public static Action Logout;
        public static Action ForceCloseApp;
        public static Action OpenFile;
        public static Action OpenCamera;

        public static Action GoSubscription;
        public static Action GoRisks;
        public static Action GoUrl;
        public static Action<string> OpenUrl;
        /// <summary>
        /// -1 is the starting value of RiskItem.
        /// </summary>
        public static int RiskItem = -1;

        public static int PushAction = 0;
        public static string PushLink = "";

        public static Action<string> SetFile;

        public static EULA[] Eulas = null;

        public static string UserEmail = null;
        public static SubscriptionPlanModel CurrentSubscriptionPlan;
        /// <summary>
        /// Set to false by the Wi-Fi change screen once the server accepts a new network for the
        /// device.
        /// </summary>
        public static bool IsAkitaWifi = false;
        /// <summary>
        /// Only logged in the Wi-Fi change tracking event; the change request itself carries the
        /// device id parsed from that screen's bundle.
        /// </summary>
        public static int? AlreRiaDeviceId = null;
        public static bool SignUp = false;
        public static bool IsSignUp = false;
        public static string content;
        public static bool LoginWithEmail = true;
        #endregion

        #region app layout
        /// <summary>
        /// Unix epoch in UTC, the base for the conversion below.
        /// </summary>
        private static readonly DateTime EpochDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Returns null for a null date. The input is first stamped with dateTimeKind (Local by
        /// default), then moved to UTC; e.g. 1970-01-01 00:01:00 UTC gives 60, or 60000 with
        /// milliseconds.
        /// </summary>
        public static long? ConvertDateTimeToUnixTime(DateTime? date, bool isDatarequiredInMilliSeconds = false, DateTimeKind dateTimeKind = DateTimeKind.Local)
        {
            // The input's own Kind is discarded, so with the Local default even a UTC value is
            // shifted by the local offset. Convert.ToInt64 rounds to the nearest even number, so
            // 0.5 s gives 0 and 1.5 s gives 2.
            return date.HasValue ? (Convert.ToInt64((DateTime.SpecifyKind(date.Value, dateTimeKind).ToUniversalTime() - EpochDateTime).TotalSeconds * (isDatarequiredInMilliSeconds ? 1000 : 1))) : new Nullable<long>();
        }

        public static int HeightIphone = 650;

        #endregion app layout

        #region Test
        /// <summary>
        /// When true, the Wi-Fi change screen calls Connect at once with a fixed test network and
        /// password instead of waiting for the password prompt.
        /// </summary>
        public static bool UITestBuild = false;
        public static bool TestBuild = false;
        #endregion

        #region camera

        public static byte[] CameraStream;
        public static string CameraPath;
        public static int Frequency;
        public static int CameraType;
        public static bool CameraPermision;

        #endregion camera

        public static List<string> NoWifiMac;
        /// <summary>
        /// Stays null until the Wi-Fi change screen gets a non-null list from the device state
        /// call. It is then replaced by that array, sorted with the strongest signal first.
        /// </summary>
        public static WifiState[] WifiList = null;
        public static bool GetWifiList = false;
        /// <summary>
        /// Coordinates are kept as strings, starting at "0".
        /// </summary>
        public static string Latitude = "0";
        public static string Longitude = "0";

        public static bool ActivationAkita = false;
        public static string ID = null;

        /// <summary>
        /// These are compile-time copies of BaseViewModel's constants, so both names always hold
        /// the same value.
        /// </summary>
        public const string TOKEN = ViewModels.BaseViewModel.TOKEN;
        public const string IS_FIRST_START = ViewModels.BaseViewModel.IS_FIRST_START;

        public static class Logs
        {
            public const string RESPONSE = ViewModels.BaseViewModel.RESPONSE;
            public const string APP_VERSION = ViewModels.BaseViewModel.APP_VERSION;
            public const string USER_NAME = ViewModels.BaseViewModel.USER_NAME;
        }

        public static class Strings
        {
            public const string OOPPS = ViewModels.BaseViewModel.OOPPS;
            public const string SUCCESSFULLY = ViewModels.BaseViewModel.SUCCESSFULLY;
        }

        public static class Loggly
        {
            /// <summary>
            /// These hold the same values as the keys in Logs, under a second set of names.
            /// </summary>
            public const string AppVersionKey = ViewModels.BaseViewModel.APP_VERSION;
            public const string ResponseKey = ViewModels.BaseViewModel.RESPONSE;
        }
    }
}
