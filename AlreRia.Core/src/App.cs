using AlreRia.Core.Api;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Data;
using AlreRia.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;

namespace AlreRia.Core
{
    /// <summary>
    /// Startup for the shared core; every service here is registered lazily, so each is built on
    /// first resolve and then shared for the whole app lifetime.
    /// </summary>
    public class App : MvxApplication
    {
        #region App

        //Запуск програми
        public override void Initialize()
        {
            //Реєстрація сервісів
            CreatableTypes()
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();

            //Перша сторінка 
            RegisterNavigationServiceAppStart<LoginPageViewModel>();

            //Сервіс для передачі між екранами
            Mvx.LazyConstructAndRegisterSingleton<IConnectData, ConnectData>();

            //Сервіс для роботи з API iot
            Mvx.LazyConstructAndRegisterSingleton<IApiManager, ApiManager>();

            //Сервіс для передачі логіна/пароля між екранами
            Mvx.LazyConstructAndRegisterSingleton<ILoginData, LoginData>();

            // Like the other data holders, this is a lazy singleton, so every screen resolving it
            // sees the same instance.
            Mvx.LazyConstructAndRegisterSingleton<IAccountInfoData, AccountInfoData>();

            //Сервіс для роботи з інформацією по wifi
            Mvx.LazyConstructAndRegisterSingleton<IWifiMonitorData, WifiMonitorData>();
        }
        #endregion
    }
}
