/*
 * Shows the earn-points list. On creation the activity binds a ListView to the view model's
 * EarnLoyalitiList through an EarnLoyalitiAdapter, and it binds it again whenever the view model
 * raises OnPartners. The spinner overrides copy the loading state into the view model's
 * no-internet display.
 */
using System;
using System.Text;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using AlreRia.Core.ViewModels;
using AlreRia.Droid.Services;
using Android.OS;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AlreRia.Core;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/AppTheme")]
    public class EarnLoyalitiView : BaseView<EarnLoyalitiViewModel>
    {
        private string _tabBeforeRefresh;
        private bool _isRefresh;

        protected override void OnCreate(Bundle savedInstanceState)
        {
#pragma warning disable CS0618 
            base.OnCreate(savedInstanceState);
            // Subscribed before the first bind, so each later OnPartners raise rebuilds the
            // adapter from the current list.
            ViewModel.OnPartners += SetSubsribe;
            SetContentViewBase(Resource.Layout.EarnLoyalitiView, "Earn points", false, true);
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetActionBar(toolbar);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            FindViewById<TextView>(Resource.Id.toolbar_title).Text = Resources.GetString(Resource.String.earn_points);
            FindViewById<TextView>(Resource.Id.toolbar_title).SetTypeface(null, TypefaceStyle.Normal);

            FindViewById<ImageView>(Resource.Id.imvRefresh).Visibility = ViewStates.Gone;

            // The spinner shown here is hidden again by the HideCustomSpinner call at the end of
            // SetSubsribe.
            base.ShowSpinner();
            SetSubsribe();
        }

        private void SetSubsribe()
        {
            // Each call creates a new adapter rather than refreshing the existing one, so the list
            // shows EarnLoyalitiList as it is at the time of the call.
            var EarnLoyalityListView = FindViewById<ListView>(Resource.Id.SpendLoyalitylistView);
            EarnLoyalityListView.Adapter = new EarnLoyalitiAdapter(this, ViewModel.EarnLoyalitiList);
            HideCustomSpinner();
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
