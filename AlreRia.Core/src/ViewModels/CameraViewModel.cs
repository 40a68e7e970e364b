/*
 * View model for a screen that records a start event to analytics and closes itself on the back
 * command; Path is only stored.
 */
using System.Collections.Generic;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using AlreRia.Core.Services;

namespace AlreRia.Core.ViewModels
{
    public class CameraViewModel : MvxViewModel
    {

        public string Path { get; set; }
        /// <summary>
        /// Tracking runs in the constructor, so it fires when the instance is created rather than
        /// when the screen starts.
        /// </summary>
        public CameraViewModel(IMixpanelService mixpanelService)
        {

            var dict = new Dictionary<string, string>()
                {
                    { "CameraViewModel", "Start" }
                };
            mixpanelService.Track("CameraView", dict);
        }

        public ICommand BackToHomeCommand => new MvxCommand(BackToHome);

        void BackToHome()
        {
            Close(this);
        }

    }
}
