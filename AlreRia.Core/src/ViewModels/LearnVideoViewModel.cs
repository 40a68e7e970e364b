/*
 * An onboarding video step whose Next command opens LearnImageViewModel and whose Close command
 * returns to the menu. An optional WifiName entry from the navigation bundle is copied into
 * _wifiName, which keeps its empty default when the key is absent.
 */
using System;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Data;
using AlreRia.Core.Network;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Color;
using Plugin.Connectivity;

namespace AlreRia.Core.ViewModels
{
    public class LearnVideoViewModel : BaseViewModel
    {
        private string _wifiName = "";
        private readonly IConnectData _connectData;
        private readonly IApiManager _apiManager;
        public LearnVideoViewModel(IConnectData connectData,
            ILoadingService loadingService,
            IMixpanelService mixpanelService,
            IApiManager apiManager,
            IMessageService messageService ) :base(null, messageService, loadingService, mixpanelService)
        {
            _apiManager = apiManager;
            _connectData = connectData;
        }

        public ICommand CloseCommand => new MvxCommand(BackToMenu);
        public ICommand NextCommand => new MvxCommand(Next);
        public Action CloseView;
        public bool IsGetPasword;


        private void Next()
        {

            ShowViewModel<LearnImageViewModel>();

        }

        private WifiMonitorData _selectedNetwork;

        /// <summary>
        /// The ContainsKey check avoids a KeyNotFoundException when the caller omits WifiName; the
        /// base handler runs after the value is read.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            if (parameters.Data.ContainsKey("WifiName"))
            {
                _wifiName = parameters.Data["WifiName"];
            }

            base.InitFromBundle(parameters);
        }
    }
}
