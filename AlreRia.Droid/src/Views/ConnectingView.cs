/*
 * Connection-wait screen for the Akita. It hides the action bar, keeps the spinner running, and
 * hides it only when the view model raises OnGetWifiList while Constants.GetWifiList is true.
 * Errors the view model reports are sent to Mixpanel under the screen's name.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using AlreRia.Core;
using AlreRia.Core.ViewModels;
using Org.Json;

namespace AlreRia.Droid.Views
{
    /// <summary>
    /// Waits while the view model polls the Akita's state; the spinner runs until the Wi-Fi list
    /// has come.
    /// </summary>
    [Activity(Label = "ConnectingView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ConnectingView : BaseView<ConnectingViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentViewBase(Resource.Layout.ConnectingView, "Connecting", true);
            ActionBar.Hide();
            ViewModel.TrackEvent += TrackEvent;
            ViewModel.OnGetWifiList += OnGetWifiList;
            Constants.CloseApp += CloseModel;
        }

        private void OnGetWifiList()
        {
            // Without the flag the event is ignored and the spinner keeps running.
            if (Constants.GetWifiList)
            {
                HideCustomSpinner();
            }
        }

        /// <summary>
        /// Relies on DAL.Mixpanel having been set by the sign-in screens; the error text goes in
        /// the Error property.
        /// </summary>
        private void TrackEvent(string error)
        {
            JSONObject eventProperties = new JSONObject();
            eventProperties.Put("Error", error);
            DAL.Mixpanel.Track("ConnectingView", eventProperties);
        }
    }
}
