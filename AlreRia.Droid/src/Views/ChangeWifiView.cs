/*
 * Lets the user pick a WiFi access point and shows the result of the change. A spinner is shown on
 * creation and again on each refresh tap, and the view model's ShowSpinner event can also start
 * it. The OnWiFi event drives Hide, which writes a status message, the old network name and the
 * new BSSID, then hides the spinner. The help texts and the two HTML links are set up once in
 * OnCreate.
 */
using System;
using Android.Widget;
using AlreRia.Core.ViewModels;

namespace AlreRia.Droid.Views
{
    [Android.App.Activity(Label = "", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ChangeWifiView :
    BaseView<ChangeWifiViewModel>
    {
        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentViewBase(Resource.Layout.ChangeWifiView, "Select WiFi access point");

            Toolbar toolbar = (Toolbar)FindViewById(Resource.Id.main_toolbar);

            SetActionBar(toolbar);

            ViewModel.ShowSpinner += ShowLoading;
            // The spinner is visible from the start, before any scan result arrives, and it stays
            // until Hide runs.
            ShowSpinner();

            ActionBar.SetDisplayHomeAsUpEnabled(true);

            FindViewById<TextView>(Resource.Id.Trademark).Text = Resources.GetString(Resource.String.ProductTrademark);
            FindViewById<TextView>(Resource.Id.Trademark).SetTypeface(null, Android.Graphics.TypefaceStyle.Normal);
            // Tapping the spinner image starts a new scan through Refresh.
            FindViewById<ImageView>(Resource.Id.SpinnerImage).Click += Refresh;
            FindViewById<TextView>(Resource.Id.NoteOnPrivacy).Text = Resources.GetString(Resource.String.ChangeWifiViewNote);
            string link = Resources.GetString(Resource.String.ChangeWifiViewNoteLink);
            // Html.FromHtml turns the anchor markup into spans, and LinkMovementMethod is needed
            // so that tapping those spans opens the link.
            FindViewById<TextView>(Resource.Id.TextLink).TextFormatted = Android.Text.Html.FromHtml(link);
            FindViewById<TextView>(Resource.Id.TextLink).MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            link = "<a href=\"https://help.example/faq#answer-14\">" + Resources.GetString(Resource.String.GoTo_FAQ) + "</a>";
            FindViewById<TextView>(Resource.Id.FAQ).TextFormatted = Android.Text.Html.FromHtml(link);
            FindViewById<TextView>(Resource.Id.FAQ).MovementMethod = Android.Text.Method.LinkMovementMethod.Instance;
            string text = Resources.GetString(Resource.String.ChangeWifiViewConnectWifi);
            FindViewById<TextView>(Resource.Id.TextConnectWiFi).Text = Resources.GetString(Resource.String.ChangeWifiViewConnectWifi);
            ViewModel.OnWiFi += Hide;
        }

        private void Refresh(object sender, EventArgs e)
        {
            ShowSpinner();
            // The spinner is shown before the request so that it covers the whole wait until the
            // view model raises OnWiFi.
            ViewModel.GetWifiNetworks();
        }

        private void CheckNote()
        {
            // The privacy note is shown only while no WiFi name is known; a null name and an empty
            // name both count as unknown.
            if (string.IsNullOrEmpty(ViewModel.WifiName))
            {
                FindViewById<TextView>(Resource.Id.NoteOnPrivacy).Visibility = Android.Views.ViewStates.Visible;
            }
            else
            {
                FindViewById<TextView>(Resource.Id.NoteOnPrivacy).Visibility = Android.Views.ViewStates.Gone;
            }
        }

        void Hide()
        {
            // The work is posted to the UI thread so that OnWiFi can be raised from a background
            // thread without touching views off the UI thread.
            RunOnUiThread(() =>
            {
                // IsFail selects the message: 0 gives the white setup-done text, 1 the red failure
                // text and 2 the white no-internet text. Any other value leaves the status text
                // unchanged, while the two network fields are still updated.
                switch (ViewModel.IsFail)
                {
                    case 0://ok
                        FindViewById<TextView>(Resource.Id.Status).Text = Resources.GetString(Resource.String.IpSetUp);
                        FindViewById<TextView>(Resource.Id.Status).SetTextColor(Android.Graphics.Color.White);
                        break;
                    case 1://ko
                        FindViewById<TextView>(Resource.Id.Status).Text = Resources.GetString(Resource.String.MsgSetFail);
                        FindViewById<TextView>(Resource.Id.Status).SetTextColor(Android.Graphics.Color.Red);
                        break;
                    case 2://internet
                        FindViewById<TextView>(Resource.Id.Status).Text = Resources.GetString(Resource.String.NoInternet);
                        FindViewById<TextView>(Resource.Id.Status).SetTextColor(Android.Graphics.Color.White);
                        break;
                }
                FindViewById<TextView>(Resource.Id.OldWifiValue).Text = ViewModel.WifiNameOld;
                FindViewById<TextView>(Resource.Id.NewWifiValue).Text = ViewModel.BSSID;
                HideCustomSpinner();
            });
        }
    }
}
