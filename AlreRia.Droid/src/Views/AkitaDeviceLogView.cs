/*
 * Portrait activity for the device log screen. On creation it sets up the toolbar, shows the
 * loading spinner and waits for the view model's OnLog event to hide it. The spinner overrides
 * also switch the view model's no-internet state on and off.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AlreRia.Core.Services;
using AlreRia.Core.ViewModels;
using AlreRia.Droid.Helpers;
using ZXing.Mobile;
using MvvmCross.Binding.Droid.Views;
using System;
using Android.Support.V7.View;
using Android.Views;
using Mixpanel.Android.MpMetrics;
using Org.Json;
using Plugin.InAppBilling;

namespace AlreRia.Droid.Views
{
    [Activity(
        Label = "",
        ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/AppTheme"
    )]
    public class AkitaDeviceLogView : BaseView<AkitaDeviceLogViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The layout is given one title, but the toolbar text set below replaces it with the
            // Logs string resource.
            SetContentViewBase(Resource.Layout.AkitaDeviceLogView, "Device info");
            var toolbar = (Toolbar)FindViewById(Resource.Id.toolbar);
            SetActionBar(toolbar);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            FindViewById<TextView>(Resource.Id.toolbarTitle).Text =
                Resources.GetString(Resource.String.Logs);
            FindViewById<TextView>(Resource.Id.toolbarTitle).SetTypeface(
                null,
                TypefaceStyle.Normal);

            FindViewById<ImageView>(Resource.Id.info).Visibility = ViewStates.Gone;

            // This calls the base version directly, so the override below and its ShowNoInternet
            // call do not run at start.
            base.ShowSpinner();

            ViewModel.OnLog += () =>
            {
                HideCustomSpinner();
            };
        }

        public override void ShowSpinner()
        {
            base.ShowSpinner();
            ViewModel.ShowNoInternet();
        }

        public override void HideSpinner()
        {
            base.HideSpinner();
            ViewModel.HideNoInternet();
        }
    }
}
