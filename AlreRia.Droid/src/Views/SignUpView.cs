/*
 * Drives the sign-up form. It collects the serial number, the email, optionally the current Wi-Fi
 * network, and EULA agreement, and it reports the steps to Mixpanel. OnCreate wires the view
 * model's OnWifi, OnGPS and ShowSpinner events and the form controls. It then either shows the
 * view model's GPS dialog or loads Wi-Fi networks straight away. Location (request code 101) and
 * camera (102) permissions are requested through RequestPermission and resolved in
 * OnRequestPermissionsResult, which continues to the network lookup or to the QR scan.
 * Java-exported methods let outside callers mark the terms as agreed and fill both password
 * fields.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Locations;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using AlreRia.Core.ViewModels;
using Java.Interop;
using Mixpanel.Android.MpMetrics;
using Org.Json;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ZXing;
using ZXing.Mobile;
using static Android.Gms.Common.Apis.GoogleApiClient;
using Color = Android.Graphics.Color;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, WindowSoftInputMode = SoftInput.AdjustPan, Theme = "@style/AppThemeB")]
    public class SignUpView : BaseView<SignUpViewModel>
    {
        private TextView _tvWifi;
        private MixpanelAPI _mixpanel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
#pragma warning disable CS0618 
            base.OnCreate(savedInstanceState);
            // _mixpanel must be set before the first Track call just below.
            _mixpanel  = DAL.Mixpanel;
            SetContentViewBase(Resource.Layout.SignUpView, "Sign Up", false, true);
            JSONObject eventProperties = new JSONObject();
            eventProperties.Put("OnCreate", "Start");
            _mixpanel.Track("SignUpView", eventProperties);
            ViewModel.TrackEvent += TrackEvent;

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetActionBar(toolbar);
            ActionBar.SetDisplayHomeAsUpEnabled(true);

            // OnWifi refreshes the checkbox and the label colouring, and OnGPS runs the location
            // permission check again.
            ViewModel.OnWifi += SetCheckColor;
            ViewModel.OnGPS += CheckDialog;
            ViewModel.ShowSpinner += ShowLoading;           
            FindViewById<TextView>(Resource.Id.toolbar_title).Text = Resources.GetString(Resource.String.sign_up_toolbar);
            FindViewById<TextView>(Resource.Id.toolbar_title).SetTypeface(null, TypefaceStyle.Normal);
            FindViewById<ImageView>(Resource.Id.imvRefresh).Visibility = ViewStates.Gone;

            // Pressing Done in the serial number field moves focus to the email field.
            FindViewById<EditText>(Resource.Id.etAkitaNumber).EditorAction += (object sender, TextView.EditorActionEventArgs args) =>
            {
                if (args.ActionId == Android.Views.InputMethods.ImeAction.Done)
                {
                    FindViewById<EditText>(Resource.Id.etEmail).RequestFocus();
                }
            };

            // Leaving either field reports the current input through TrackText.
            FindViewById<EditText>(Resource.Id.etAkitaNumber).FocusChange += (object sender, View.FocusChangeEventArgs args) =>
            {
                if (!args.HasFocus)
                {
                    TrackText();
                }
            };

            FindViewById<EditText>(Resource.Id.etEmail).FocusChange += (object sender, View.FocusChangeEventArgs args) => {
                if (!args.HasFocus)
                {
                    TrackText();

                }
            };

            FindViewById<Button>(Resource.Id.barCode).Click += Scan;

            Core.Constants.CloseApp += CloseModel;


            var tvWifi = FindViewById<TextView>(Resource.Id.tvWifi);
            tvWifi.MovementMethod = LinkMovementMethod.Instance;

            FindViewById<Switch>(Resource.Id.eulAgreeswitch).Click += EulSwitchClick;
            HideCustomSpinner();

            
            // The ZXing scanner is initialised with the application here, before any barcode click
            // can reach ScanQR.
            MobileBarcodeScanner.Initialize(Application);
            FindViewById<Button>(Resource.Id.nextButton).Click += NextStep;

            _tvWifi = FindViewById<TextView>(Resource.Id.tvWifi);

            // Without a Wi-Fi connection the checkbox is disabled and the label gets the no_wifi
            // text, which makes SetCheckColor uncheck it.
            if(!IsConnectedWifi(this))
            {
                FindViewById<CheckBox>(Resource.Id.checkBox).Enabled = false;
                _tvWifi.Text = this.Resources.GetString(Resource.String.no_wifi);
                SetCheckColor();
            }
            

            // Without fine-location permission, the view model's GPS dialog is shown instead of
            // loading networks right away.
            if (!CheckPermission(Android.Manifest.Permission.AccessFineLocation, ApplicationContext, this))
            {
                BuildAlertMessageNoGps();
            }
            else
            {
                ViewModel.GetWifiNetworks();
            }
        }

        /// <summary>
        /// Handler for the view model's TrackEvent; it sends the error text as a SignUpView event.
        /// </summary>
        private void TrackEvent(string error)
        {
            JSONObject eventProperties = new JSONObject();
            eventProperties.Put("Error", error);
            _mixpanel.Track("SignUpView", eventProperties);
        }

        private void TrackText()
        {
            // Nothing is tracked when both fields are empty, but a serial number on its own is
            // still sent.
            if(string.IsNullOrEmpty(ViewModel.SerialNumber) && string.IsNullOrEmpty(ViewModel.Email))
            {
                return; // no input
            }
                
            JSONObject eventProperties = new JSONObject();
            eventProperties.Put("SN Akita", ViewModel.SerialNumber);
            if(!string.IsNullOrEmpty(ViewModel.Email))
            {
                // Alias links the current distinct id to the email, and Identify then makes the
                // email the id for later events.
                DAL.Mixpanel.Alias(_mixpanel.DistinctId, ViewModel.Email);
                DAL.Mixpanel.Identify(ViewModel.Email);
                eventProperties.Put("Email ", ViewModel.Email);
            }
               
            DAL.Mixpanel.Track("SignUpView", eventProperties);

        }

        private void SetCheckColor()
        {
            // An empty or missing label is reported as an error event, and the method stops before
            // any checkbox or colour change.
            if (_tvWifi == null || string.IsNullOrEmpty(_tvWifi.Text))
            {
                if (_mixpanel != null)
                {
                    JSONObject jsonData = new JSONObject();
                    jsonData.Put("Error ", "IsNullOrEmpty(_tvWifi.Text)");
                    _mixpanel.Track("SignUpView Error", jsonData);
                }


                return;
            }

            var length = _tvWifi.Text.Length;
            SpannableString spannableString = new SpannableString(_tvWifi.Text);
            // The checkbox is ticked only when the label is not the no-Wi-Fi message and the view
            // model has a network name.
            if (!_tvWifi.Text.Contains(Resources.GetString(Resource.String.no_wifi)) && !string.IsNullOrEmpty(ViewModel.WifiName))
            {
                FindViewById<CheckBox>(Resource.Id.checkBox).Checked = true;
                ViewModel.IsWifiChecked = true;
            }
            else
            {
                FindViewById<CheckBox>(Resource.Id.checkBox).Checked = false;
                ViewModel.IsWifiChecked = false;
            }

            try
            {
                for (int i = 0; i < length; i++)
                {
                    // Colours from just after the first '(' up to, but not including, the last
                    // character. For 'Home (MyNet)' the span is start 6, end 11 (exclusive), which
                    // is 'MyNet'. With no '(', IndexOf gives -1, so the span starts at 0.
                    var firstI = _tvWifi.Text.IndexOf("(") + 1;
                    var lastI = _tvWifi.Text.Length - 1;
                    spannableString.SetSpan(new ForegroundColorSpan(Color.White), firstI, lastI, SpanTypes.Composing);
                    _tvWifi.TextFormatted = spannableString;

                }
            }
            catch (Exception ex)
            {
                // A span error is reported to Mixpanel when an instance exists, instead of
                // breaking the screen.
                if (_mixpanel != null)
                {
                    JSONObject jsonData = new JSONObject();
                    jsonData.Put("Error ", ex.Message);
                    _mixpanel.Track("SignUpView Error", jsonData);
                }
            }

            try
            {
                JSONObject eventProperties = new JSONObject();
                eventProperties.Put("WifiName", ViewModel.WifiName);
                eventProperties.Put("Wifi checked", ViewModel.IsWifiChecked.ToString());
                _mixpanel.Track("SignUpView", eventProperties);
            }
            catch (Exception ex)
            {
                // When tracking failed and no Mixpanel instance exists, one is created, stored in
                // DAL for shared use, and used to report the error.
                if (_mixpanel == null)
                {
                    DAL.Mixpanel = MixpanelAPI.GetInstance(this, "YOUR_MIXPANEL_TOKEN");
                    _mixpanel = DAL.Mixpanel;
                    JSONObject jsonData = new JSONObject();
                    jsonData.Put("Error ", ex.Message);
                    _mixpanel.Track("SignUpView Error", jsonData);
                }
            }
        }

        public static bool IsConnectedWifi(Context context)
        {
            // Returns true only when Wi-Fi network info exists and reports a connection; otherwise
            // it returns false.
            var connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
            NetworkInfo wifiInfo = connectivityManager.GetNetworkInfo(ConnectivityType.Wifi);
            if (wifiInfo != null && wifiInfo.IsConnected)
            {
                return wifiInfo.Type == ConnectivityType.Wifi;
            }

            return false;
        }
       

      

        private void NextStep(object sender, EventArgs e)
        {
            // The tracked event carries the email, serial number and Wi-Fi choice as they stand
            // after NextStepCommand has been executed.
            ViewModel.NextStepCommand.Execute("");
            JSONObject eventProperties = new JSONObject();
            eventProperties.Put("Email", ViewModel.Email);
            eventProperties.Put("SN", ViewModel.SerialNumber);
            eventProperties.Put("Next button", "Clicked");
            eventProperties.Put("WifiName", ViewModel.WifiName);
            eventProperties.Put("Wifi checked", ViewModel.IsWifiChecked.ToString());
            _mixpanel.Track("SignUpView", eventProperties);
        }

        private void SelectWifi(object sender, EventArgs e)
        {
            // Copies the checkbox state into the view model and checks location permission only
            // when the box is ticked.
            var checkbox = (CheckBox)sender;
            ViewModel.IsWifiChecked = checkbox.Checked;
            if (checkbox.Checked)
            {
                CheckLocationPermission();
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            try
            {
                JSONObject eventProperties = new JSONObject();

                // Only the first result is read, because each request made here asks for a single
                // permission.
                if (grantResults != null && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                {
                    switch (requestCode)
                    {
                        // 101 is the location request: the checkbox becomes usable and the current
                        // network is read.
                        case 101:
                            FindViewById<CheckBox>(Resource.Id.checkBox).Enabled = true;
                            eventProperties.Put("OnRequestPermissionsResultLocation", grantResults[0].ToString());
                            _mixpanel.Track("SignUpView", eventProperties);
                            ViewModel.GetCurrentNetwork();
                            break;
                        // 102 is the camera request from Scan, so scanning continues once it is
                        // granted.
                        case 102:
                            eventProperties.Put("OnRequestPermissionsResultCamera", grantResults[0].ToString());
                            _mixpanel.Track("SignUpView", eventProperties);
                            ScanQR();
                            break;
                        default: break;
                    }
                }
                else
                {
                    switch (requestCode)
                    {
                        case 101:
                            // A denied location request clears the Wi-Fi choice in both the
                            // checkbox and the view model.
                            FindViewById<CheckBox>(Resource.Id.checkBox).Checked = false;
                            ViewModel.IsWifiChecked = false;
                            eventProperties.Put("OnRequestPermissionsResultLocation", "Denided");
                            DAL.Mixpanel.Track("SignUpView", eventProperties);
                            break;
                        case 102:
                            eventProperties.Put("OnRequestPermissionsResultCamera", "Denided");
                            _mixpanel.Track("SignUpView", eventProperties);
                            break;

                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// On API 23 and later, a missing permission starts the runtime request, and the answer
        /// arrives in OnRequestPermissionsResult. Below 23, permissions are granted at install
        /// time, so networks load directly.
        /// </summary>
        private async Task CheckLocationPermission()
        {
            // Android M Permission check 
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                if (!CheckPermission(Android.Manifest.Permission.AccessFineLocation, ApplicationContext, this))
                {
                    RequestPermission(Android.Manifest.Permission.AccessFineLocation, 101, ApplicationContext, this);
                }
                else
                {
                    await ViewModel.GetWifiNetworks();
                }
            }
            else
            {
                await ViewModel.GetWifiNetworks();
            }
        }

        private void RequestPermission(String permission, int requestCode, Context context, Activity activity)
        {
            // The request is made on the given activity, so that activity's
            // OnRequestPermissionsResult receives the answer with the same request code.
            ActivityCompat.RequestPermissions(activity, new String[] { permission }, requestCode);
        }

        private void CheckDialog()
        {
            CheckLocationPermission();
        }
        private Boolean CheckPermission(String permission, Context context, Activity activity)
        {
            // Returns true only for Permission.Granted; any other result gives false.
            Permission result = ContextCompat.CheckSelfPermission(context, permission);
            if (result == Permission.Granted)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        private void BuildAlertMessageNoGps()
        {
            ViewModel.ShowDialogGPS();
        }

        /// <summary>
        /// Reloads the Wi-Fi networks after any returning activity, whatever its request code or
        /// result.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            ViewModel.GetWifiNetworks();
        }

        private void EulSwitchClick(object sender, EventArgs e)
        {
            var agreeSwitch = (Switch)sender;
            // The switch's track drawable and the view model's IsEulAgree flag are kept in step
            // with the switch state.
            if (agreeSwitch.Checked)
            {
                FindViewById<Switch>(Resource.Id.eulAgreeswitch).TrackDrawable = Resources.GetDrawable(Resource.Drawable.agreeToSwitchEUL);
                ViewModel.IsEulAgree = true;
            }
            else
            {
                FindViewById<Switch>(Resource.Id.eulAgreeswitch).TrackDrawable = Resources.GetDrawable(Resource.Drawable.disagreeToSwitchEUL);
                ViewModel.IsEulAgree = false;
            }

        }


        /// <summary>
        /// Requests camera permission with code 102 first; in that case the scan starts from
        /// OnRequestPermissionsResult once permission is granted.
        /// </summary>
        private async void Scan(object sender, EventArgs e)
        {
            if (!CheckPermission(Android.Manifest.Permission.Camera, ApplicationContext, this))
            {
                RequestPermission(Android.Manifest.Permission.Camera, 102, ApplicationContext, this);
            }
            else
            {
                ScanQR();
            }
        }

        private async void ScanQR()
        {
            var scanner = new MobileBarcodeScanner();
            // A null result leaves the serial number field unchanged; otherwise the scanned text
            // replaces it.
            var result = await scanner.Scan();

            if (result != null)
            {
                this.FindViewById<EditText>(Resource.Id.etAkitaNumber).Text = result.Text;
            }
        }

        /// <summary>
        /// Export exposes the method to Java under its own name, and Preserve keeps the linker from
        /// removing it. The method marks the terms as agreed and raises OnTermAgree if it has
        /// subscribers.
        /// </summary>
        [Preserve, Export]
        public void InvokeTapItem(int index)
        {        
            ViewModel.IsTermsAgree = true;
            ViewModel.OnTermAgree?.Invoke(true);
        }

        /// <summary>
        /// Exported the same way; it writes the given text into both password fields, so the two
        /// fields match.
        /// </summary>
        [Preserve, Export]
        public void InvokePassword(string pass)
        {
            this.FindViewById<EditText>(Resource.Id.etAkitaPassword).Text = pass;
            this.FindViewById<EditText>(Resource.Id.etAkitaPassword2).Text = pass;
        }
        /// <summary>
        /// The spinner state is copied into the view model's no-internet display.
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
