/*
 * Shows the home network status. Both setup buttons start hidden. When the view model raises
 * OnDevices, SetUI reveals the WiFi setup button if the home is not on WiFi, and the custom
 * spinner is hidden. The WiFi button opens WiFi settings through the view model, and the LAN
 * button opens a help page in another app.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using AlreRia.Core;
using AlreRia.Core.ViewModels;
using System;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class HomeStatusView :
        BaseView<HomeStatusViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // SetUI looks up views in this screen's layout, so OnDevices must not fire before
            // SetContentViewBase below has run.
            ViewModel.OnDevices += SetUI;
            SetContentViewBase(Resource.Layout.HomeStatusView, "");

            Toolbar toolbar = (Toolbar)FindViewById(Resource.Id.main_toolbar);

            SetActionBar(toolbar);

            ActionBar.SetDisplayHomeAsUpEnabled(true);

            FindViewById<ImageView>(Resource.Id.SpinnerImage).Visibility = Android.Views.ViewStates.Gone;

            FindViewById<TextView>(Resource.Id.Trademark).Text = Resources.GetString(Resource.String.HomeTrademark);
            FindViewById<TextView>(Resource.Id.Trademark).SetTypeface(null, Android.Graphics.TypefaceStyle.Normal);

            FindViewById<Button>(Resource.Id.WifiSetup).Click += FixWifi;
            FindViewById<Button>(Resource.Id.LanSetup).Click += FixLan;

            FindViewById<Button>(Resource.Id.WifiSetup).Visibility = Android.Views.ViewStates.Gone;
            FindViewById<Button>(Resource.Id.LanSetup).Visibility = Android.Views.ViewStates.Gone;
            ViewModel.ShowSpinner += ShowLoading;
            ViewModel.OnDevices += HideCustomSpinner;
        }

        private void FixLan(object sender, EventArgs e)
        {
            var uri = Android.Net.Uri.Parse("https://help.example/manual");
            // ACTION_VIEW with an https URI lets the system choose an app, normally a browser, to
            // show the page.
            var intent = new Android.Content.Intent(Android.Content.Intent.ActionView, uri);
            StartActivity(intent);
        }

        void SetUI()
        {
            // The button is only ever made visible here and is never hidden again, so once
            // revealed it stays visible for the life of this activity.
            if (!ViewModel.IsWifi)
            {
                FindViewById<Button>(Resource.Id.WifiSetup).Visibility = Android.Views.ViewStates.Visible;
            }
        }

        private void FixWifi(object sender, EventArgs e)
        {
            ViewModel.OpenWifiSettings();
        }
    }
}
