/*
 * Runs the screen for editing the user's account. On start it sets up the toolbar, hides the
 * refresh icon and listens to the view model. When the view model reports a successful account
 * change, the screen closes the soft keyboard and moves focus off the username field. The
 * change-password button is hidden unless the view model says to show the password. Showing or
 * hiding the spinner also shows or hides the view model's no-internet state.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using System;
using AlreRia.Core.ViewModels;
using Plugin.InAppBilling;
using AlreRia.Core;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/AppTheme")]
    public class ChangeAccountInfoView : BaseView<ChangeAccountInfoViewModel>
    {
        private ChangeAccountInfoViewModel _viewModel;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentViewBase(Resource.Layout.ChangeAccountInfoLayout, "Change account information", false, true);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetActionBar(toolbar);
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            FindViewById<TextView>(Resource.Id.titleText).Text = Resources.GetString(Resource.String.edit_user_title);
            FindViewById<TextView>(Resource.Id.titleText).SetTypeface(null, TypefaceStyle.Normal);
            FindViewById<ImageView>(Resource.Id.refresh_icon).Visibility = ViewStates.Gone;

            ViewModel.ShowSpinner += ShowLoading;
            EditText editTextUsername = FindViewById<EditText>(Resource.Id.editTextUsername);
            LinearLayout llAccount = FindViewById<LinearLayout>(Resource.Id.linearAccount);
            // Holds the same view model as DataContext, cast to the concrete type so its
            // AccountInfoChanged event can be reached.
            _viewModel = (ChangeAccountInfoViewModel)DataContext;
            // A false result leaves the keyboard and focus as they are.
            _viewModel.AccountInfoChanged += (success) =>
            {
                if (success)
                {
                    
                    InputMethodManager imm = (InputMethodManager)GetSystemService(Android.Content.Context.InputMethodService);
                    imm.HideSoftInputFromWindow(editTextUsername.WindowToken, HideSoftInputFlags.None);
                    // Focusing the container takes focus away from the username field, so the
                    // keyboard does not come back.
                    llAccount.RequestFocus();
                }

            };

            if (!ViewModel.IsShowPassword)
            {
                FindViewById<Button>(Resource.Id.btChangePassword).Visibility = ViewStates.Gone;
            }
        }

        /// <summary>
        /// Besides the spinner, also asks the view model to show its no-internet state; HideSpinner
        /// below reverses both.
        /// </summary>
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
