// Stand-in for the Facebook SDK binding (Xamarin.Facebook, .Login, .Login.Widget), ZXing.Net.Mobile
// (ZXing, ZXing.Mobile) and Plugin.CurrentActivity; not the real libraries. SdkHost (stand-in only,
// not SDK API) is how the phone example and the tests answer them, and deliver Firebase pushes:
// the Facebook sign-in dialog waits for AnswerFacebook(email) (token "fb:<email>") or
// CancelFacebook/FailFacebook; the scanner waits for AnswerScan(text).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Firebase.Iid;
using Firebase.Messaging;
using WindowsAzure.Messaging;
using Xamarin.Facebook;
using Xamarin.Facebook.Login;

namespace Android.App
{
    public static class SdkHost
    {
        internal const int FacebookRequestCode = 64206;
        private static Activity _facebookLogin;
        private static TaskCompletionSource<ZXing.Result> _scan;

        /// <summary>The Facebook sign-in dialog is open, waiting for an account.</summary>
        public static bool FacebookLoginOpen => _facebookLogin != null;

        /// <summary>The barcode scanner is open, waiting for AnswerScan.</summary>
        public static bool ScannerOpen => _scan != null;

        /// <summary>The registration the Azure notification hub keeps, or null.</summary>
        public static Registration HubRegistration { get; internal set; }

        /// <summary>The user picks this account: the activity's OnActivityResult gets the result, which reaches OnSuccess through the callback manager.</summary>
        public static void AnswerFacebook(string email)
        {
            AccessToken.CurrentAccessToken = new AccessToken("fb:" + email);
            EndFacebook(Result.Ok, new Intent());
        }

        public static void CancelFacebook()
        {
            EndFacebook(Result.Canceled, null);
        }

        public static void FailFacebook(string message)
        {
            EndFacebook(Result.Ok, new Intent().PutExtra("error", message));
        }

        private static void EndFacebook(Result result, Intent data)
        {
            var activity = _facebookLogin;
            _facebookLogin = null;
            if (activity != null)
            {
                AndroidHost.DeliverResult(activity, FacebookRequestCode, result, data);
            }
        }

        internal static void OpenFacebookLogin(Activity activity)
        {
            _facebookLogin = activity;
            AndroidHost.Log("I/Facebook: sign-in dialog open");
        }

        /// <summary>The scanner reads this text; null cancels the scan.</summary>
        public static void AnswerScan(string text)
        {
            var scan = _scan;
            _scan = null;
            scan?.SetResult(text == null ? null : new ZXing.Result(text));
        }

        internal static Task<ZXing.Result> OpenScanner()
        {
            _scan = new TaskCompletionSource<ZXing.Result>(TaskCreationOptions.RunContinuationsAsynchronously);
            AndroidHost.Log("I/ZXing: scanner open");
            return _scan.Task;
        }

        /// <summary>Firebase delivers a push message to the app's FirebaseMessagingService (on the UI thread).</summary>
        public static void DeliverPush(IDictionary<string, string> data, string title = null, string body = null)
        {
            AndroidHost.Post(() => AndroidHost.ServiceFor<FirebaseMessagingService>("com.google.firebase.MESSAGING_EVENT")
                ?.OnMessageReceived(new RemoteMessage(data, title == null && body == null ? null : new RemoteMessage.Notification(title, body))));
        }

        /// <summary>Firebase issues a new token and tells the app's FirebaseInstanceIdService.</summary>
        public static void RefreshToken()
        {
            FirebaseInstanceId.Instance.DeleteInstanceId();
            var token = FirebaseInstanceId.Instance.Token;
        }
    }
}

namespace Xamarin.Facebook
{
    public interface IFacebookCallback : IJavaObject
    {
        void OnSuccess(Java.Lang.Object result);
        void OnCancel();
        void OnError(FacebookException error);
    }

    public interface ICallbackManager : IJavaObject
    {
        bool OnActivityResult(int requestCode, int resultCode, Intent data);
    }

    public static class CallbackManagerFactory
    {
        public static ICallbackManager Create()
        {
            return new CallbackManager();
        }
    }

    internal class CallbackManager : Java.Lang.Object, ICallbackManager
    {
        internal IFacebookCallback LoginCallback;

        public bool OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            if (requestCode != SdkHost.FacebookRequestCode || LoginCallback == null)
            {
                return false;
            }
            var error = data?.GetStringExtra("error");
            if (resultCode == (int)Result.Canceled)
            {
                LoginCallback.OnCancel();
            }
            else if (error != null)
            {
                LoginCallback.OnError(new FacebookException(error));
            }
            else
            {
                LoginCallback.OnSuccess(new LoginResult(AccessToken.CurrentAccessToken));
            }
            return true;
        }
    }

    public static class FacebookSdk
    {
        /// <summary>
        /// Does nothing in this stub, unlike the Facebook SDK, which sets itself up for the app
        /// here; any code may call the other stubbed members without calling this first.
        /// </summary>
        public static void SdkInitialize(Context applicationContext)
        {
        }
    }

    public class FacebookException : Java.Lang.RuntimeException
    {
        public FacebookException(string message) : base(message)
        {
        }
    }

    public class AccessToken : Java.Lang.Object
    {
        internal AccessToken(string token)
        {
            Token = token;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }
        public string Token { get; }
    }
}

namespace Xamarin.Facebook.Login
{
    public class LoginManager : Java.Lang.Object
    {
        public static LoginManager Instance { get; } = new LoginManager();

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            ((CallbackManager)callbackManager).LoginCallback = callback;
        }

        /// <summary>
        /// The permissions are ignored in this stub, unlike the Facebook SDK, which asks the user
        /// for them in its sign-in dialog; here the call only marks the dialog open for this
        /// activity, and it stays open until SdkHost.AnswerFacebook, CancelFacebook or FailFacebook
        /// ends it.
        /// </summary>
        public void LogInWithReadPermissions(Activity activity, ICollection<string> permissions)
        {
            SdkHost.OpenFacebookLogin(activity);
        }

        public void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }
    }

    public class LoginResult : Java.Lang.Object
    {
        internal LoginResult(AccessToken accessToken)
        {
            AccessToken = accessToken;
        }

        public AccessToken AccessToken { get; }
    }
}

namespace Xamarin.Facebook.Login.Widget
{
    /// <summary>A click opens the sign-in dialog for the activity it is in.</summary>
    public class LoginButton : Button
    {
        private string[] _permissions = new string[0];

        public LoginButton(Context context) : this(context, null)
        {
        }

        public LoginButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Text = Text == "" ? "Log in with Facebook" : Text;
            Click += (s, e) => LoginManager.Instance.LogInWithReadPermissions((Activity)Context, _permissions);
        }

        public void SetReadPermissions(params string[] permissions)
        {
            _permissions = permissions;
        }

        public void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback)
        {
            LoginManager.Instance.RegisterCallback(callbackManager, callback);
        }
    }
}

namespace ZXing
{
    public class Result
    {
        public Result(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}

namespace ZXing.Mobile
{
    public class MobileBarcodeScanner
    {
        public static void Initialize(Application app)
        {
        }

        /// <summary>Completes with what SdkHost.AnswerScan gives (null when the scan is cancelled).</summary>
        public Task<Result> Scan()
        {
            return SdkHost.OpenScanner();
        }
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivity();

        private class CurrentActivity : ICurrentActivity
        {
            public Activity Activity { get; set; }
        }
    }
}
