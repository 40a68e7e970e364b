/*
 * Hosts the reset-password screen. It finishes when the view model raises CloseView, and on back
 * it hands the user to login through the view model before finishing.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AlreRia.Core.ViewModels;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/AppTheme")]
    public class ResetPassword : BaseView<ResetPasswordViewModel>
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
#pragma warning disable CS0618 
            base.OnCreate(savedInstanceState);
            SetContentViewBase(Resource.Layout.ResetPassword, "", false, true);

            // CloseApp is routed to the base view's CloseModel, while CloseView finishes this
            // activity directly.
            Core.Constants.CloseApp += CloseModel;
            ViewModel.CloseView += CloseView;

            var actionBar = this.ActionBar;
            // ActionBar can be null depending on the theme, so it is checked before the home and
            // up buttons are hidden.
            if (null != actionBar)
            {
                actionBar.SetDisplayHomeAsUpEnabled(false);
                actionBar.SetDisplayShowHomeEnabled(false);
            }

            // Moves initial focus to the container rather than to a text field.
            FindViewById<RelativeLayout>(Resource.Id.resetPasswordRL).RequestFocus();
        }

        public override void OnBackPressed()
        {
            ViewModel.ReturnToLoginWithEmail();
            this.Finish();
        }

        private void CloseView()
        {
            this.Finish();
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
