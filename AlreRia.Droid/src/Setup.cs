/*
 * Configures the Android side of the MvvmCross app. The constructor fills the shared Loggly
 * configuration, and InitializeIoC registers the platform implementations of the core service
 * interfaces. The remaining overrides supply the core App, the debug trace and the Android binding
 * builder. MvvmCross calls these overrides during startup, so each service registered here can be
 * resolved once setup has finished.
 */
using Android.Content;
using AlreRia.Core;
using AlreRia.Core.Api;
using AlreRia.Core.Localization;
using AlreRia.Core.Network;
using AlreRia.Core.Services;
using AlreRia.Droid.Helpers;
using AlreRia.Droid.PushNotification;
using AlreRia.Droid.Services;
using Loggly;
using Loggly.Config;
using MvvmCross.Binding;
using MvvmCross.Binding.Parse.Binding.Lang;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Platform;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;

namespace AlreRia.Droid
{
    public class Setup : MvxAndroidSetup
    {
        public Setup(Context applicationContext) : base(applicationContext)
        {
            // LogglyConfig.Instance is a process-wide singleton, so these settings apply to every
            // Loggly logger created afterwards in the app.
            var config = LogglyConfig.Instance;
            config.CustomerToken = "YOUR_LOGGLY_CUSTOMER_TOKEN";
            config.ApplicationName = "alreria";

            // Log entries are sent over HTTPS to port 443 of this host.
            config.Transport.EndpointHostname = "logs-01.loggly.com";
            config.Transport.EndpointPort = 443;
            config.Transport.LogTransport = LogTransport.Https;

            var applicationNameTag = new ApplicationNameTag();
            // The tag value is placed into the {0} slot of this format, giving a tag that starts
            // with "application-".
            applicationNameTag.Formatter = "application-{0}";
            config.TagConfig.Tags.Add(applicationNameTag);
        }

        protected override void InitializeIoC()
        {
            // The base registrations run first so the framework's own services exist before the
            // platform ones below are added.
            base.InitializeIoC();
            // Each lazy singleton is built on its first resolve, and that same instance is then
            // returned to every later caller, so any state it holds is shared app-wide.
            Mvx.LazyConstructAndRegisterSingleton<INetworkMonitorService, NetworkMonitorService>();
            Mvx.LazyConstructAndRegisterSingleton<IForegroundListenerService, ForegroundListenerService>();
            Mvx.LazyConstructAndRegisterSingleton<ILoadingService, LoadingService>();
            Mvx.LazyConstructAndRegisterSingleton<IMessageService, MessageService>();
            Mvx.LazyConstructAndRegisterSingleton<IProxyConfiguratorService, ProxyConfiguratorService>();
            Mvx.LazyConstructAndRegisterSingleton<IKeyValueStorageService, KeyValueStorageService>();
            Mvx.LazyConstructAndRegisterSingleton<ILocalizationService, LocalizationService>();
            // Unlike the other entries, the binding parser is registered as a plain type, so each
            // resolve creates a new instance.
            Mvx.RegisterType<IMvxLanguageBindingParser, CustomLanguageBindingParser>();
            Mvx.LazyConstructAndRegisterSingleton<IWifiMonitorService, WifiMonitorService>();
            Mvx.LazyConstructAndRegisterSingleton<IGeolocationService, GeolocationService>();
            Mvx.LazyConstructAndRegisterSingleton<IVersionService, VersionService>();
            Mvx.LazyConstructAndRegisterSingleton<IPaymentService, PaymentService>();
            Mvx.LazyConstructAndRegisterSingleton<IAppRunningStateService, AppRunningStateService>();
            Mvx.LazyConstructAndRegisterSingleton<ILogglyService, LogglyService>();
            Mvx.LazyConstructAndRegisterSingleton<ILogService, LogService>();
            Mvx.LazyConstructAndRegisterSingleton<IPushNotificationService, PushNotificationService>();
            Mvx.LazyConstructAndRegisterSingleton<IFilesApiService, FilesApiService>();
            Mvx.LazyConstructAndRegisterSingleton<IFileStoreService, FileStoreService>();
            Mvx.LazyConstructAndRegisterSingleton<IMixpanelService, MixpanelService>();
        }

        /// <summary>
        /// Returns the core App, which MvvmCross starts once setup completes.
        /// </summary>
        protected override IMvxApplication CreateApp()
        {
            return new App();
        }

        protected override IMvxTrace CreateDebugTrace()
        {
            return new DebugTrace();
        }

        protected override MvxBindingBuilder CreateBindingBuilder()
        {
            return new DroidBindingBuilder();
        }
    }
}
