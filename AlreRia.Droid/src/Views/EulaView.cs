/*
 * Shows the agreement screen. The layout holds an acceptance switch and two text views whose HTML
 * links are built from Constants.Eulas. Back presses are swallowed and the action bar home
 * controls are turned off, so the user cannot leave through navigation. Showing or hiding the
 * spinner also toggles the view model's no-internet state.
 */
using Android.App;
using Android.Content.PM;
using Android.Webkit;
using AlreRia.Core;
using AlreRia.Core.ViewModels;
using System;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "ConnectingView", Theme = "@style/AppTheme", ScreenOrientation = ScreenOrientation.Portrait)]
    public class EulaView :
        BaseView<EulaViewModel>    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.EulaView);
            Constants.CloseApp += CloseModel;

            FindViewById<Android.Widget.Switch>(Resource.Id.EulaSwitch).Click += EulSwitchClick;

            var actionBar = ActionBar;
            // ActionBar is null when the theme provides none, so the home controls are changed
            // only if it exists.
            if (actionBar != null)
            {
                actionBar.SetHomeButtonEnabled(false);
                actionBar.SetDisplayHomeAsUpEnabled(false);
                actionBar.SetDisplayShowHomeEnabled(false);               
            }
            SetEula();
        }

        private void SetEula()
        {
            // When Constants.Eulas is null, both text views keep the text the layout gives them.
            if (Constants.Eulas != null)
            {
                string link = Resources.GetString(Resource.String.IAccept);
                string text = Resources.GetString(Resource.String.IReadAnAgree);
                // Both strings get the same anchors and differ only in their opening resource
                // text. Example: an entry of type 1 with content A followed by one of type 3 with
                // content B gives the opening text, an EULA link to A, a comma, then a privacy
                // policy link to B.
                for (int i = 0; i < Constants.Eulas.Length; i++)
                {
                    // Types other than 1, 2 and 3 add nothing. Only types 2 and 3 add a leading
                    // comma, and only when they are not at index 0.
                    switch (Constants.Eulas[i].Type)
                    {
                        case 1://EULA
                            link += "<a href=\"" + Constants.Eulas[i].Content + "\">EULA</a>";
                            text += "<a href=\"" + Constants.Eulas[i].Content + "\">EULA</a>";
                            break;
                        case 3://PRIVACY POLICY
                            if (i > 0)
                            {
                                link += ", ";
                                text += ", ";
                            }
                            link += "<a href=\"" + Constants.Eulas[i].Content + "\">" + Resources.GetString(Resource.String.PrivacyPolicy) + "</a>";
                            text += "<a href=\"" + Constants.Eulas[i].Content + "\">" + Resources.GetString(Resource.String.PrivacyPolicy) + "</a>";
                            break;
                        case 2: //TERMS OF SERVICES
                            if (i > 0)
                            {
                                link += ", ";
                                text += ", ";
                            }
                            link += "<a href=\"" + Constants.Eulas[i].Content + "\">" + Resources.GetString(Resource.String.TermsOfUse) + "</a>";
                            text += "<a href=\"" + Constants.Eulas[i].Content + "\">" + Resources.GetString(Resource.String.TermsOfUse) + "</a>";
                            break;
                    }
                }
               
                FindViewById<Android.Widget.TextView>(Resource.Id.EulLink).TextFormatted = Android.Text.Html.FromHtml(link);
                FindViewById<Android.Widget.TextView>(Resource.Id.EulLink).MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;

                FindViewById<Android.Widget.TextView>(Resource.Id.EulIIReadAnAgreeLink).TextFormatted = Android.Text.Html.FromHtml(text);
                FindViewById<Android.Widget.TextView>(Resource.Id.EulIIReadAnAgreeLink).MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            }
        }

        private void EulSwitchClick(object sender, EventArgs e)
        {
            Android.Widget.Switch eulaSwitch = (Android.Widget.Switch)sender;
            // The track drawable follows the switch state, so the checked and unchecked states
            // look different.
            eulaSwitch.TrackDrawable = eulaSwitch.Checked ? Resources.GetDrawable(Resource.Drawable.track) : Resources.GetDrawable(Resource.Drawable.trackOff);
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        /// <summary>
        /// Left empty so that the back button does nothing and the user stays on this screen.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        public override void ShowSpinner()
        {
            base.ShowSpinner();
            // Showing the spinner also asks the view model to show its no-internet state, and
            // HideSpinner below reverses both.
            ViewModel.ShowNoInternet();
        }

        public override void HideSpinner()
        {
            base.HideSpinner();
            ViewModel.HideNoInternet();
        }
    }
}
