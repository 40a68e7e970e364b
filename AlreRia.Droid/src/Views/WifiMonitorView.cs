using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AlreRia.Core;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.ViewModels;

namespace AlreRia.Droid.Views
{
    /// <summary>
    /// The networks the Akita reported; a row or a name typed by hand asks for the password and
    /// sends the Wi-Fi settings.
    /// </summary>
    [Activity(Label = "WifiMonitorView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class WifiMonitorView : BaseView<WifiMonitorViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentViewBase(Resource.Layout.WifiMonitorView, "Select WiFi access point");
            ActionBar.Hide();
            ViewModel.ShowSpinner += ShowLoading;
            ViewModel.Hide += HideCustomSpinner;
            ViewModel.ShowNextButton += ShowNextButton;
            Constants.CloseApp += CloseModel;
        }

        private void ShowNextButton(AlreRiaDeviceDto device)
        {
            RunOnUiThread(() => FindViewById<Button>(Resource.Id.nextButton).Visibility = ViewStates.Visible);
        }
    }
}
