/*
 * An onboarding step whose Next command sets the global Constants.SignUp flag before navigating to
 * ConnectingViewModel, while Close goes back to the menu.
 */
using System.Windows.Input;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Color;
namespace AlreRia.Core.ViewModels
{
    public class LearnImageViewModel : BaseViewModel
    {
        /// <summary>
        /// Only the mixpanel service reaches the base class; the log, message and loading services
        /// are passed as null.
        /// </summary>
        public LearnImageViewModel(IMixpanelService mixpanelService) : base(null, null, null, mixpanelService)
        {
        }

        public ICommand CloseCommand => new MvxCommand(BackToMenu);
        public ICommand NextCommand => new MvxCommand(Next);

        public override void Start()
        {
            base.Start();
         
        }

        private void Next()
        {


            Constants.SignUp = true;
            ShowViewModel<ConnectingViewModel>();
           
        }
    }

}
