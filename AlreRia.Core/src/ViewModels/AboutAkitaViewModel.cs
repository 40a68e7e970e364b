/*
 * Backs a screen whose one command returns to the menu. On start it runs the base start logic and
 * records an analytics event with an OpenScreen entry, and any exception goes to the shared
 * handler.
 */
using System;
using System.Windows.Input;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.ViewModels
{
    public class AboutAkitaViewModel : BaseViewModel
    {
        public ICommand CloseCommand
        {
            // A new command is built on every read of this property, and each one calls
            // BackToMenu.
            get { return new MvxCommand(BackToMenu); }
        }

        public AboutAkitaViewModel(
            ILoadingService loadingService,
            IMessageService messageService, 
            ILogService logService,
            IMixpanelService mixpanelService) 
            : base(logService, messageService, loadingService, mixpanelService)
        {
            
        }

        public override void Start()
        {
            try
            {
                base.Start();

                var dic = new System.Collections.Generic.Dictionary<string, string>()
                {
                    { "OpenScreen", "Start"}
                };
                _mixpanelService.Track("AboutAkita", dic);
            }
            catch (Exception e)
            {
                ExceptionHandling("Failed to start SubscriptionInfoViewModel", e);
            }
        }
    }
}
