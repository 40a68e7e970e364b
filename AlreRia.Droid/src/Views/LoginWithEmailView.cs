/*
 * Activity for an email login and password reset flow, driven by a chain of input dialogs. The
 * email button opens an email dialog, and its OK button stores the text in the view model and
 * requests a code. When the view model raises OnCode, a code dialog opens; its OK button leads to
 * a password dialog, whose OK button sends the new password. All three dialogs share the _input
 * field, so each OK handler reads the edit box of the dialog built most recently. Separately, the
 * login button reports the email to Mixpanel.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V7.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using AlreRia.Core;
using AlreRia.Core.Services;
using AlreRia.Core.ViewModels;
using AlreRia.Droid.Helpers;
using Java.Interop;
using Mixpanel.Android.MpMetrics;
using Org.Json;
using Plugin.InAppBilling;
using ContextThemeWrapper = Android.Support.V7.View.ContextThemeWrapper;

namespace AlreRia.Droid.Views
{
    [Activity(
        Label = "",
        ScreenOrientation = ScreenOrientation.Portrait,
        Theme = "@style/AppTheme"
    )]
    public class LoginWithEmailView : BaseView<LoginWithEmailViewModel>
    {
        private MixpanelAPI _mixpanel;
        /// <summary>
        /// Holds the edit box of the most recently built dialog; OkAction, OkActionCode and
        /// OkActionPassword read its text.
        /// </summary>
        private EditText _input;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentViewBase(Resource.Layout.LoginWithEmailView);
            _mixpanel = DAL.Mixpanel;
            var toolbar = (Android.Widget.Toolbar)FindViewById(Resource.Id.toolbar);
            SetActionBar(toolbar);
            ActionBar.SetDisplayHomeAsUpEnabled(false);

            FindViewById<TextView>(Resource.Id.toolbarTitle).Text =
                Resources.GetString(Resource.String.LoginHint);
            FindViewById<TextView>(Resource.Id.toolbarTitle).SetTypeface(
                null,
                TypefaceStyle.Normal);

            FindViewById<ImageView>(Resource.Id.info).Visibility = ViewStates.Gone;

            // The only handler attached to this button here records analytics.
            FindViewById<Button>(Resource.Id.LoginButton).Click += TrackLogin;

            ViewModel.ShowSpinner += ShowLoading;
            Constants.CloseApp += CloseModel;
            ViewModel.CloseView += CloseView;

            FindViewById<Button>(Resource.Id.loginWithEmail)
                .Click += ShowInputMessageEmail;

            // OnCode from the view model is what moves the flow from the email dialog to the code
            // dialog.
            ViewModel.OnCode += CodeMessage;

            FindViewById<RelativeLayout>(Resource.Id.outsideView).RequestFocus();
        }

        private void TrackLogin(object sender, EventArgs e)
        {
            // Ties the current distinct id to the entered email, then identifies as that email
            // before the event is sent.
            _mixpanel.Alias(_mixpanel.DistinctId, ViewModel.Email);
            _mixpanel.Identify(ViewModel.Email);

            var MixPanelData = new JSONObject();
            MixPanelData.Put("Login", ViewModel.Email);

            _mixpanel.Track("Login with Email", MixPanelData);
        }

        private void CodeMessage()
        {
            ShowInputMessageCode();
        }

        private void ShowInputMessageEmail(object sender, EventArgs e)
        {
            // Wrapping the activity in the app theme gives the dialog that theme's styling.
            var builder =
                new AlertDialog.Builder(new ContextThemeWrapper(this, Resource.Style.AppTheme));
            builder.SetTitle(Resources.GetString(Resource.String.EnterEmail));

            _input = new EditText(this);
            _input.SetTextColor(Resources.GetColor(Resource.Color.colorActivated));

            builder.SetView(_input);

            builder.SetPositiveButton(Resources.GetString(Resource.String.Ok), OkAction);
            builder.SetNegativeButton(Resources.GetString(Resource.String.Cancel), CancelAction);

            builder.Show();
        }

        private void ShowInputMessageCode()
        {
            var builder =
                new AlertDialog.Builder(new ContextThemeWrapper(this, Resource.Style.AppTheme));
            builder.SetTitle(Resources.GetString(Resource.String.EnterCode));

            _input = new EditText(this);
            _input.SetTextColor(Resources.GetColor(Resource.Color.colorActivated));

            builder.SetView(_input);

            builder.SetPositiveButton(Resources.GetString(Resource.String.Ok), OkActionCode);
            builder.SetNegativeButton(Resources.GetString(Resource.String.Cancel), CancelAction);

            builder.Show();
        }

        private void ShowInputMessagePassword()
        {
            var builder =
                new AlertDialog.Builder(new ContextThemeWrapper(this, Resource.Style.AppTheme));
            builder.SetTitle(Resources.GetString(Resource.String.EnterPassword));

            _input = new EditText(this);
            _input.SetTextColor(Resources.GetColor(Resource.Color.colorActivated));

            builder.SetView(_input);

            builder.SetPositiveButton(Resources.GetString(Resource.String.Ok), OkActionPassword);
            builder.SetNegativeButton(Resources.GetString(Resource.String.Cancel), CancelAction);

            builder.Show();
        }

        /// <summary>
        /// Back does not finish the activity; navigation goes to the view model's ReturnToLogin
        /// instead.
        /// </summary>
        public override void OnBackPressed()
        {
            ViewModel.ReturnToLogin();
        }

        /// <summary>
        /// Export exposes this method to Java under its name, so Java-side code can fill the email
        /// field; Preserve keeps the linker from removing it, since no C# code here calls it.
        /// </summary>
        [Export]
        [Preserve]
        public void InvokeEmail(string email)
        {
            FindViewById<EditText>(Resource.Id.edittextEmail).Text = email;
        }

        [Export]
        [Preserve]
        public void InvokePassword(string pass)
        {
            FindViewById<EditText>(Resource.Id.edittextPassword).Text = pass;
        }

        private void CloseView()
        {
            Finish();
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

        /// <summary>
        /// Cancel on any of the three dialogs clears only Email; Code and Password keep whatever
        /// was stored earlier.
        /// </summary>
        private void CancelAction(object sender, DialogClickEventArgs e)
        {
            ViewModel.Email = "";
        }

        private void OkAction(object sender, DialogClickEventArgs e)
        {
            // Email is stored even when empty, so an empty entry clears it but sends no code
            // request.
            ViewModel.Email = _input.Text;
            if (!string.IsNullOrEmpty(_input.Text))
            {
                ViewModel.GetCode(_input.Text);
            }
        }

        private void OkActionCode(object sender, DialogClickEventArgs e)
        {
            // The code is stored first, and the password dialog opens only for non-empty input;
            // for example, typing 1234 opens it, while an empty entry ends the flow.
            ViewModel.Code = _input.Text;
            if (!string.IsNullOrEmpty(_input.Text))
            {
                ShowInputMessagePassword();
            }
        }

        private void OkActionPassword(object sender, DialogClickEventArgs e)
        {
            // This is the last step of the chain. SendNewPassword is called only with a non-empty
            // password, together with the Email and Code stored by the earlier dialogs.
            ViewModel.Password = _input.Text;
            if (!string.IsNullOrEmpty(_input.Text))
            {
                ViewModel.SendNewPassword();
            }
        }
    }
}
