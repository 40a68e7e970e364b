/*
 * Backs a web-page screen whose kind comes from the "type" navigation parameter, stored in
 * TypeWeb. It tracks both the screen start and the chosen type to analytics, and its close command
 * closes the screen through BackToMenu.
 */
using System.Collections.Generic;
using System.Windows.Input;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.ViewModels
{
    public class PrivacyPolicyViewModel : BaseViewModel
    {
        public PrivacyPolicyViewModel(
     ILoadingService loadingService,
     IMessageService messageService, IMixpanelService mixpanelService, ILogService logService) : base(logService, messageService, loadingService, mixpanelService)
        {
        }

        public ICommand CloseCommand => new MvxCommand(BackToMenu);

        public string TypeWeb = "";

        public override void Start()
        {
            base.Start();

            var dict = new Dictionary<string, string>()
                {
                    { "PrivacyPolicyViewModel", "Start" }
                };
            _mixpanelService.Track("PrivacyPolicyView", dict);
        }

        /// <summary>
        /// TypeWeb stays empty when no "type" key is passed, and that empty value is still tracked.
        /// ServiceProvidersViewModel navigates here with this key.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            if (parameters.Data.ContainsKey("type"))
            {
                TypeWeb = parameters.Data["type"];
            }
            var dict = new Dictionary<string, string>()
                {
                    { "Type", TypeWeb }
                };
            _mixpanelService.Track("PrivacyPolicyView", dict);
            base.InitFromBundle(parameters);
        }
    }
}
