/*
 * Shows the serial number held in the shared connect data, and when Continue is called it
 * navigates to the home screen.
 */
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.Navigation;
using System;

namespace AlreRia.Core.ViewModels
{
    public class DeviceConnectedViewModel : BaseViewModel
    {
        private readonly IMvxNavigationService _mvxNavigationService;
        private readonly IConnectData _connectData;
        public Action CloseView;


        /// <summary>
        /// Read live from the shared IConnectData, which DeviceSerialNumberViewModel.NextStep fills
        /// before the serial check.
        /// </summary>
        public string SerialNumber
        { get { return _connectData.SerialNumber; } }
        public DeviceConnectedViewModel(IConnectData connectData, IMvxNavigationService mvxNavigationService, IMixpanelService mixpanelService) : base(null, null, null, mixpanelService)
        {
            _connectData = connectData;
            _mvxNavigationService = mvxNavigationService;

        }

        public void Continue()
        {
            _mvxNavigationService.Navigate<HomeViewModel>();
        }

    }
}
