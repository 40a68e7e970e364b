using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AlreRia.Core;
using AlreRia.Core.ViewModels;

namespace AlreRia.Droid.Views
{
    /// <summary>
    /// Lists the account's Akitas; each row opens its activation message, Wi-Fi change, health
    /// report and IoT devices. The spinner runs until the list has come.
    /// </summary>
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class AkitaDevicesView : BaseView<AkitaDevicesViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentViewBase(Resource.Layout.AkitaDevicesView, "My Akitas", true);
            SetActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            FindViewById<TextView>(Resource.Id.toolbar_title).Text = "My Akitas";

            ViewModel.ShowSpinner += ShowLoading;
            ViewModel.OnDevices += HideCustomSpinner;
            Constants.CloseApp += CloseModel;
        }
    }
}
