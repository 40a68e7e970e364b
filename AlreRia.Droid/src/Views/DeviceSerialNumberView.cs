/*
 * Add-Akita screen. It collects the serial number, the EULA consent and whether to pass the
 * phone's Wi-Fi to the Akita, then hands them to the view model. On start, if location permission
 * is already granted, it reads the networks at once. Otherwise it asks the view model to show its
 * GPS dialog. The view model's OnGPS event then runs CheckDialog, which requests the permission
 * with code 101, and the answer arrives in OnRequestPermissionsResult. OnWifi re-evaluates the
 * checkbox whenever the view model reports a network.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Widget;
using AlreRia.Core;
using AlreRia.Core.ViewModels;
using Org.Json;

namespace AlreRia.Droid.Views
{
    /// <summary>
    /// Adds an Akita by its serial number. As on the sign-up screen, the phone's current Wi-Fi is
    /// read once location may be used, and the checkbox says whether it will be given to the Akita.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan, Theme = "@style/AppThemeB")]
    public class DeviceSerialNumberView : BaseView<DeviceSerialNumberViewModel>
    {
        /// <summary>
        /// Kept as a field because SetCheckColor reads the label again each time OnWifi fires.
        /// </summary>
        private TextView _tvWifi;

        protected override void OnCreate(Bundle savedInstanceState)
        {
#pragma warning disable CS0618
            base.OnCreate(savedInstanceState);
            SetContentViewBase(Resource.Layout.DeviceSerialNumberView, "Add Akita", false, true);
            SetActionBar(FindViewById<Toolbar>(Resource.Id.toolbar));
            ActionBar.SetDisplayHomeAsUpEnabled(true);
            FindViewById<TextView>(Resource.Id.toolbar_title).Text = "Add Akita";
            FindViewById<ImageView>(Resource.Id.imvRefresh).Visibility = ViewStates.Gone;

            ViewModel.TrackEvent += TrackEvent;
            ViewModel.OnWifi += SetCheckColor;
            ViewModel.OnGPS += CheckDialog;
            ViewModel.ShowSpinner += ShowLoading;
            Constants.CloseApp += CloseModel;

            FindViewById<Switch>(Resource.Id.eulAgreeswitch).Click += EulSwitchClick;
            FindViewById<Button>(Resource.Id.nextButton).Click += (sender, e) => ViewModel.NextStepCommand.Execute("");
            // Hidden straight away; the view model can show it again later through ShowSpinner.
            HideCustomSpinner();

            _tvWifi = FindViewById<TextView>(Resource.Id.tvWifi);
            // Off Wi-Fi the checkbox is disabled and the label gets the no-Wi-Fi text, which makes
            // SetCheckColor untick it.
            if (!SignUpView.IsConnectedWifi(this))
            {
                FindViewById<CheckBox>(Resource.Id.checkBox).Enabled = false;
                _tvWifi.Text = Resources.GetString(Resource.String.no_wifi);
                SetCheckColor();
            }

            // Without location permission the network name cannot be read, so the dialog path runs
            // first.
            if (!CheckPermission(Android.Manifest.Permission.AccessFineLocation))
            {
                ViewModel.ShowDialogGPS();
            }
            else
            {
                ViewModel.GetWifiNetworks();
            }
        }

        private void TrackEvent(string error)
        {
            JSONObject eventProperties = new JSONObject();
            eventProperties.Put("Error", error);
            DAL.Mixpanel.Track("DeviceSerialNumberView", eventProperties);
        }

        /// <summary>
        /// The checkbox is ticked only if the label is not the no-Wi-Fi text and the view model has
        /// a network name.
        /// </summary>
        private void SetCheckColor()
        {
            // An empty label means nothing has been shown yet, and the checkbox is left as it is.
            if (string.IsNullOrEmpty(_tvWifi?.Text))
            {
                return;
            }
            // A label containing the no-Wi-Fi text gives false even when the view model has a
            // name; a normal label with an empty WifiName also gives false.
            var isChecked = !_tvWifi.Text.Contains(Resources.GetString(Resource.String.no_wifi)) && !string.IsNullOrEmpty(ViewModel.WifiName);
            FindViewById<CheckBox>(Resource.Id.checkBox).Checked = isChecked;
            ViewModel.IsWifiChecked = isChecked;
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Only the location request from CheckDialog uses 101; other results are ignored here.
            if (requestCode != 101)
            {
                return;
            }
            // A grant re-enables the checkbox that may have been disabled off Wi-Fi; a denial or
            // an empty result forces it off in both the view and the view model.
            if (grantResults != null && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
            {
                FindViewById<CheckBox>(Resource.Id.checkBox).Enabled = true;
                ViewModel.GetWifiNetworks();
            }
            else
            {
                FindViewById<CheckBox>(Resource.Id.checkBox).Checked = false;
                ViewModel.IsWifiChecked = false;
            }
        }

        private void CheckDialog()
        {
            // Below API 23 permissions are granted at install, so the request is skipped and the
            // networks are read directly.
            if ((int)Build.VERSION.SdkInt >= 23 && !CheckPermission(Android.Manifest.Permission.AccessFineLocation))
            {
                ActivityCompat.RequestPermissions(this, new String[] { Android.Manifest.Permission.AccessFineLocation }, 101);
            }
            else
            {
                ViewModel.GetWifiNetworks();
            }
        }

        private bool CheckPermission(string permission)
        {
            return ContextCompat.CheckSelfPermission(ApplicationContext, permission) == Permission.Granted;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Any returning activity, whatever its result, triggers a fresh read of the networks.
            ViewModel.GetWifiNetworks();
        }

        private void EulSwitchClick(object sender, EventArgs e)
        {
            var agreeSwitch = (Switch)sender;
            // The switch track image follows the checked state, and the consent goes to the view
            // model on every click.
            agreeSwitch.TrackDrawable = Resources.GetDrawable(agreeSwitch.Checked ? Resource.Drawable.agreeToSwitchEUL : Resource.Drawable.disagreeToSwitchEUL);
            ViewModel.IsEulAgree = agreeSwitch.Checked;
        }
    }
}
