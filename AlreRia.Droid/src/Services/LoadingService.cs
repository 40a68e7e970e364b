using System;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlreRia.Core.Services;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;

namespace AlreRia.Droid.Services
{
    /// <summary>
    /// Loading service.
    /// </summary>
    public class LoadingService : ILoadingService
    {
        private Activity _activity;

        private ProgressBar progressBar;

        /// <summary>
        /// Hide this instance.
        /// </summary>
        public void Hide()
        {
            // Does nothing until Show has run once, because the activity is only set there.
            _activity?.RunOnUiThread(() =>
            {
                progressBar.Visibility = ViewStates.Gone;
            });
        }

        /// <summary>
        /// Show the specified message.
        /// </summary>
        /// <returns>The show.</returns>
        /// <param name="message">Message.</param>
        public void Show(string message)
        {
            // The spinner attaches to whichever activity is on top at the moment of the call.
            _activity = Mvx.Resolve<IMvxAndroidCurrentTopActivity>().Activity;
            _activity.RunOnUiThread(() =>
            {
                // A spinner still shown, here or on an earlier activity, is taken away first.
                ((ViewGroup)progressBar?.Parent)?.RemoveView(progressBar);
                progressBar = new ProgressBar(_activity, null, Android.Resource.Attribute.ProgressBarStyleSmall);

                //Get size of window
                Display display = _activity.Window.WindowManager.DefaultDisplay;
                Point size = new Point();
                display.GetSize(size);
                int width = size.X;
                int height = size.Y;

                // The padding centres the spinner inside a window-sized view. For a 1080x1920
                // window it is 440 left and right and 860 top and bottom.
                progressBar.SetPadding(width / 2 - 100, height / 2 - 100, width / 2 - 100, height / 2 - 100);
                var layoutParams = new RelativeLayout.LayoutParams(width, height);
                layoutParams.AddRule(LayoutRules.CenterVertical);
                _activity.AddContentView(progressBar, layoutParams);

                progressBar.Visibility = ViewStates.Visible;
            });
        }
    }
}
