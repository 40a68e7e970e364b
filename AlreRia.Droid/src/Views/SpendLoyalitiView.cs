/*
 * Lists the contents of ViewModel.SpendLoyalitiList in a ListView through a SpendLoyalitiAdapter.
 * The list is bound once in OnCreate and again each time the view model raises OnPartners, and
 * every binding hides the custom spinner. OnCreate also sets up the toolbar with an up arrow,
 * takes the title from the use_points string resource and hides the refresh icon. After that, the
 * ShowSpinner and HideSpinner overrides also show or hide the view model's no-internet state.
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
    public class SpendLoyalitiView : BaseView<SpendLoyalitiViewModel>
    {
        private HorizontalScrollView _hs;
        private string _tabBeforeRefresh;
        private bool _isRefresh;

        protected override void OnCreate(Bundle savedInstanceState)
        {
#pragma warning disable CS0618 
            base.OnCreate(savedInstanceState);
            // The same list is bound again each time the view model raises OnPartners.
            ViewModel.OnPartners += SetSubsribe;
            SetContentViewBase(Resource.Layout.SpendLoyalitiView, "Use points", false, true);
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetActionBar(toolbar);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            FindViewById<TextView>(Resource.Id.toolbar_title).Text = Resources.GetString(Resource.String.use_points);
            FindViewById<TextView>(Resource.Id.toolbar_title).SetTypeface(null, TypefaceStyle.Normal);
            // Base call, so the no-internet state is not shown for this initial load.
            base.ShowSpinner();

            FindViewById<ImageView>(Resource.Id.imvRefresh).Visibility = ViewStates.Gone;

            // This first binding lets items the view model already holds appear without waiting
            // for OnPartners.
            SetSubsribe();
        }
        private void SetSubsribe()
        {
            var spendLoyalityListView = FindViewById<ListView>(Resource.Id.SpendLoyalitylistView);
            // A new adapter is built on every call rather than the existing one being refreshed.
            spendLoyalityListView.Adapter = new SpendLoyalitiAdapter(this, ViewModel.SpendLoyalitiList);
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
