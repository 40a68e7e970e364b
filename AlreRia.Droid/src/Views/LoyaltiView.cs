/*
 * Shows the user's loyalty points balance with a toolbar, a refresh icon and two action buttons.
 * On creation it subscribes to the view model's spinner and points events and shows the spinner.
 * When the view model raises OnPointsSet, SetPoints writes the balance text and hides the spinner.
 * Refresh shows the spinner again and restarts the view model, which leads back through the same
 * event. Both buttons call one view model method, told apart by the string "earn" or "use".
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using AlreRia.Core.ViewModels;
using System;
using System.Text;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "", Theme = "@style/AppTheme")]
    public class LoyaltiView : BaseView<LoyaltiViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
#pragma warning disable CS0618 
            base.OnCreate(savedInstanceState);
            SetContentViewBase(Resource.Layout.LoyaltiView, "Loyalty program", false, true);
            
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetActionBar(toolbar);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            FindViewById<TextView>(Resource.Id.toolbar_title).Text = Resources.GetString(Resource.String.toolbar_loyality_program);
            FindViewById<TextView>(Resource.Id.toolbar_title).SetTypeface(null, TypefaceStyle.Normal);

            // The view model can raise its own loading indicator through this event, separately
            // from the spinner this view shows.
            ViewModel.ShowSpinner += ShowLoading;

           var redeemButton = FindViewById<Button>(Resource.Id.redeemButton);
            redeemButton.Click += UsePoins;
            var earnPointsButton = FindViewById<Button>(Resource.Id.earnPointsButton);
            earnPointsButton.Click += EarnMore;
            // SetPoints is the only place the balance text and the redeem button state are
            // updated.
            ViewModel.OnPointsSet += SetPoints;
            var imvRefresh = FindViewById<ImageView>(Resource.Id.imvRefresh);
            imvRefresh.Click += RefreshClick;
            // The spinner stays up until OnPointsSet fires SetPoints.
            ShowSpinner();
        }

        private void RefreshClick(object sender, EventArgs e)
        {
            ShowSpinner();
            // Start reloads the points, and the spinner shown just before is hidden when
            // OnPointsSet fires again.
            ViewModel.Start();
        }

        /// <summary>
        /// Called by the view model once points are loaded; it writes the text and then hides the
        /// spinner.
        /// </summary>
        private void SetPoints()
        {
            FindViewById<TextView>(Resource.Id.tvPoints).Text = ViewModel.LoyalityString;
            HideCustomSpinner();
            // Redeem is disabled when the balance is zero, and enabled again when a later refresh
            // finds points.
            if(ViewModel.Loyality == 0)
            {
                FindViewById<Button>(Resource.Id.redeemButton).Enabled = false;
            }
            else
            {
                FindViewById<Button>(Resource.Id.redeemButton).Enabled = true;
            }
        }

        private void EarnMore(object sender, EventArgs e)
        {
            ViewModel.EarnPoint("earn");
        }

        /// <summary>
        /// Redeeming uses the same view model call as EarnMore, with "use" in place of "earn".
        /// </summary>
        private void UsePoins(object sender, EventArgs e)
        {
            ViewModel.EarnPoint("use");
        }
    }
}
