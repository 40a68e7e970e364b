/*
 * Runs the Android login screen and passes email sign-up, email login and Facebook login to
 * LoginPageViewModel. OnCreate subscribes to view-model and Constants events, builds the layout,
 * and registers this activity as the Facebook callback on both the LoginButton and LoginManager
 * through one shared callback manager. The custom Facebook button starts a LoginManager login. Its
 * result comes back through OnActivityResult into that callback manager, which calls OnSuccess,
 * OnCancel or OnError. OnSuccess hands the token to the view model, which can raise TrackFB with
 * the user's email for Mixpanel tracking.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AlreRia.Core;
using AlreRia.Core.Api.Models;
using AlreRia.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;
using Java.Interop;
using Mixpanel.Android.MpMetrics;
using Org.Json;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;
using Xamarin.Facebook.Login.Widget;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "LoginPageView", ScreenOrientation = ScreenOrientation.Portrait)]
    public class LoginPageView : BaseView<LoginPageViewModel>, IFacebookCallback
    {
        private const int LOCATION_PERMISSION_REQUEST_CODE = 101;

        private ICallbackManager _callbackManager;
        private LoginPageViewModel _loginPageViewModel;
        
        private TextView _facebookCustomButton;
        private MixpanelAPI _mixpanel;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            try
            {
                base.OnCreate(savedInstanceState);
                // The Mixpanel instance is stored on DAL and in _mixpanel; TrackFB depends on
                // _mixpanel being set here.
                DAL.Mixpanel = MixpanelAPI.GetInstance(this, "YOUR_MIXPANEL_TOKEN");
                _mixpanel = DAL.Mixpanel;
                ViewModel.TrackFB += TrackFB;
                FacebookSdk.SdkInitialize(Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext);
                
                Constants.CloseApp += CloseModel;
                ViewModel.CloseView += CloseView;
                SetContentViewBase(Resource.Layout.LoginPageView, string.Empty, false, false);
                
                FindViewById<Button>(Resource.Id.SignUpButton).Click += SingUp;
                FindViewById<Button>(Resource.Id.LoginEmailButton).Click += LoginWithEmail;
                
                HideCustomSpinner();

                if (Constants.TestBuild)
                {
                    FindViewById<TextView>(Resource.Id.wellcomeTitle).Visibility = ViewStates.Visible;
                }
                else
                {
                    FindViewById<TextView>(Resource.Id.wellcomeTitle).Visibility = ViewStates.Gone;
                }

                // This cached view model receives Facebook results (LoginFb) and error reports
                // (SendLog).
                _loginPageViewModel = (LoginPageViewModel)DataContext;

                // Facebook
                var loginButton = FindViewById<LoginButton>(Resource.Id.buttonFacebookLogin);
                loginButton.SetReadPermissions("email","public_profile");

                // One callback manager serves both registrations below, and OnActivityResult
                // forwards every result to it.
                _callbackManager = CallbackManagerFactory.Create();

                loginButton.RegisterCallback(_callbackManager, this);
                LoginManager.Instance.RegisterCallback(_callbackManager, this);
                // When the view model reports an empty token, any Facebook session left on the
                // device is logged out, so the next login starts from scratch.
                if (_loginPageViewModel.IsTokenEmpty())
                {
                    LoginManager.Instance.LogOut();
                }
               
                _facebookCustomButton = FindViewById<TextView>(Resource.Id.fbViewButton);

                _facebookCustomButton.Click += OnFacebookButtonClick;
            }
            catch (Exception ex)
            {
                // A setup failure is only written to the console. The activity stays open with
                // whatever was wired before the exception, and _callbackManager may still be null.
                Console.WriteLine(ex);
            }
        }

        private void TrackFB(string email)
        {
            // Alias links the current anonymous distinct id to the email before Identify switches
            // to it, so earlier events join the identified profile.
            _mixpanel.Alias(_mixpanel.DistinctId, email);
            _mixpanel.Identify(email);
            JSONObject props = new JSONObject();
            props.Put("Login", "Face book");
            _mixpanel.Track("Login page", props);
            Constants.UserEmail = email;
        }

        private void LoginWithEmail(object sender, EventArgs e)
        {
            ViewModel.LoginEmailCommand.Execute("");
        }

        void SingUp(object sender, EventArgs e)
        {
           
            ViewModel.SignUpCommand.Execute("");
        }

        

        
        void CheckLocationPermission()
        {
            // Runtime permission requests exist only from API 23; on older devices this method
            // does nothing.
            if ((int)Build.VERSION.SdkInt >= 23)
            {
                
                if (!CheckPermission(Android.Manifest.Permission.AccessFineLocation, ApplicationContext, this))
                {
                    RequestPermission(Android.Manifest.Permission.AccessFineLocation, LOCATION_PERMISSION_REQUEST_CODE, ApplicationContext, this);
                }
            }
        }

        void CloseView()
        {
            Finish();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Pausing while Constants.Eulas holds any entries finishes the activity, so it does
            // not stay on the back stack.
            if (Constants.Eulas != null && Constants.Eulas.Length > 0)
            {
                Finish();
            }
        }

        private void OnFacebookButtonClick(object sender, EventArgs e)
        {
            // This calls the base spinner directly, so unlike the override below it does not call
            // ShowNoInternet on the view model.
            base.ShowSpinner();
            // An existing token is logged out first, so the login flow runs again with the
            // requested permissions instead of reusing the old session.
            if (AccessToken.CurrentAccessToken != null)
            {
                LoginManager.Instance.LogOut();

                LoginManager.Instance.LogInWithReadPermissions(this, new List<string> { "email", "public_profile" });
            }
            else
            {
                LoginManager.Instance.LogInWithReadPermissions(this, new List<string> { "email", "public_profile" });
            }
        }

        public void OnCancel()
        {
            HideCustomSpinner();
        }

        public void OnError(FacebookException fbException)
        {
            Console.WriteLine(fbException.ToString());
           
            HideCustomSpinner();
            // A failure while sending the log is swallowed, so reporting the error cannot throw
            // out of the Facebook callback.
            try
            {
                _loginPageViewModel.SendLog("InnerException", fbException.InnerException?.Message, "Exception Message",
                    fbException.Message);
            }
            catch
            {
            }
        }

        void RequestPermission(string permission, int requestCode, Context context, Activity activity)
        {
            ActivityCompat.RequestPermissions(activity, new string[] { permission }, requestCode);
        }

        /// <summary>
        /// Only the context is used; the activity argument is ignored.
        /// </summary>
        bool CheckPermission(string permission, Context context, Activity activity)
        {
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

        public void OnSuccess(Java.Lang.Object result)
        {
            FacebookDto fb = new FacebookDto();
            // If the result is not a LoginResult, fb keeps its default Token and Sn and is still
            // passed to LoginFb.
            if (result is LoginResult facebookResult)
            {
                fb.Token = facebookResult.AccessToken.Token;
                fb.Sn = "fb";
            }

            _loginPageViewModel.LoginFb(fb);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Without this forwarding the Facebook SDK never calls OnSuccess, OnCancel or OnError,
            // and the spinner stays visible.
            _callbackManager.OnActivityResult(requestCode,(int) resultCode, data);
        }

        public void ShowKeyboard(View view)
        {
            view.RequestFocus();
            InputMethodManager inputMethodManager = view.Context.GetSystemService(Context.InputMethodService) as InputMethodManager;
            inputMethodManager.ShowSoftInput(view, ShowFlags.Implicit);
        }

        /// <summary>
        /// Showing the spinner through this override also calls ShowNoInternet on the view model;
        /// HideSpinner below mirrors it with HideNoInternet.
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

        public void HideKeyboard(View view)
        {
            InputMethodManager inputMethodManager = view.Context.GetSystemService(Context.InputMethodService) as InputMethodManager;
            inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }

        /// <summary>
        /// Left empty, so the back button does nothing on this screen.
        /// </summary>
        public override void OnBackPressed()
        {
        }
    }
}
