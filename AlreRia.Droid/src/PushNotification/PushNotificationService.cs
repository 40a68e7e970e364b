/*
 * Wires the app to push messaging. PushNotificationData is shared static state holding the Azure
 * Notification Hub instance and registration settings. The Token setter rewrites the subscription
 * tags that the next hub registration uses. PushNotificationService checks Play Services and
 * creates or deletes a notification channel, and it unregisters from any hub stored by an earlier
 * registration. The instance-ID service registers each refreshed Firebase token with the hub, both
 * natively and under a template. The messaging service turns incoming messages into a notification
 * whose tap opens HomeView; it posts to the channel name that the channel is created with.
 */
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Util;
using Firebase.Iid;
using Firebase.Messaging;
using AlreRia.Core.Services;
using AlreRia.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;
using System.Linq;
using WindowsAzure.Messaging;


namespace AlreRia.Droid.PushNotification
{
    /// <summary>
    /// Process-wide mutable settings read and written by every class in this file.
    /// </summary>
    public static class PushNotificationData
    {
        public static NotificationHub NotificationHub { get; set; }
        public static string NotificationChannelName { get; set; } = "HiNotifyChannel";
        public static string DebugTag { get; set; } = "HiNotify";

        /// <summary>
        /// Tags sent with both the native and the template registration. The Token setter replaces
        /// them.
        /// </summary>
        public static string[] SubscriptionTags { get; set; } = new string[] {"default"};
        /// <summary>
        /// FCM data payload. $(messageParam) is a hub template expression filled at send time, and
        /// the result lands under the "message" data key that OnMessageReceived reads.
        /// </summary>
        public static string FCMTemplateBody { get; set; } = "{\"data\":{\"message\":\"$(messageParam)\"}}";
        public static string APNTemplateBody { get; set; } = "{\"aps\":{\"alert\":\"$(messageParam)\"}}";
        /// <summary>
        /// Chosen by Core.Constants.TestBuild. ListenConnectionString follows the same flag, so the
        /// hub name and its connection string stay paired.
        /// </summary>
        public static string NotificationHubName { get; set; } =
            Core.Constants.TestBuild ? "notify-test-hub" : "notify-hub";

        public static string ListenConnectionString { get; set; } = Core.Constants.TestBuild
            ? "Endpoint=sb://notify-test-hub.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_TEST_SHARED_ACCESS_KEY"
            : "Endpoint=sb://notify-hub.example/;SharedAccessKeyName=DefaultListenSharedAccessSignature;SharedAccessKey=YOUR_LISTEN_SHARED_ACCESS_KEY";
    }
    public class PushNotificationService : IPushNotificationService
    {
        /// <summary>
        /// Resolved from the MvvmCross container when an instance is constructed, so
        /// IMvxAndroidGlobals must already be registered by then.
        /// </summary>
        private readonly Context _context = Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;
        private string _token;
        /// <summary>
        /// Set only by CreateNotificationChannel on Android O and later. Otherwise it stays null
        /// and DeleteNotificationChannel returns early.
        /// </summary>
        private string _channelId;


        public string Token
        {
            get => _token;
            set
            {
                _token = value;

                // Replaces every tag with the token alone, which drops the "default" tag from
                // later registrations. A null token gives an array holding null.
                PushNotificationData.SubscriptionTags = new string[] { _token };
            }
        }

        public event System.Action OnRegistered;
        public event System.Action OnUnRegistered;

        /// <summary>
        /// Performs no hub registration itself. That happens in HiFirebaseIIDService when Firebase
        /// delivers a token.
        /// </summary>
        public void Register()
        {
            if (!IsPlayServiceAvailable())
            {
                return;
            }
            CreateNotificationChannel();

        }

        public void Unregister()
        {
            // The hub is stored only by SendRegistrationToServer, so without an earlier
            // registration only the channel is removed. The template is removed under the same
            // name that RegisterTemplate used. Clearing the reference makes a repeated call skip
            // this block.
            if (PushNotificationData.NotificationHub != null)
            {
                PushNotificationData.NotificationHub.UnregisterTemplate("defaultTemplate");
                PushNotificationData.NotificationHub.Unregister();
                PushNotificationData.NotificationHub = null;
            }

            DeleteNotificationChannel();
        }

        private bool IsPlayServiceAvailable()
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(_context);
            // A user-resolvable error is only logged with its description, and no resolution
            // dialog is shown. Both kinds of failure return false.
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                    Log.Debug(PushNotificationData.DebugTag, GoogleApiAvailability.Instance.GetErrorString(resultCode));
                else
                {
                    Log.Debug(PushNotificationData.DebugTag, "This device is not supported");
                }
                return false;
            }
            else
            {
                return true;
            }
        }

        private void CreateNotificationChannel()
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                // The channel name serves as both the ID and the visible name, which matches the
                // channel ID that SendNotification gives the builder.
                var channel = new NotificationChannel(PushNotificationData.NotificationChannelName, PushNotificationData.NotificationChannelName, NotificationImportance.Default)
                {
                    Description = string.Empty
                };

                _channelId = channel.Id;

                var notificationManager = (NotificationManager)_context.GetSystemService(Context.NotificationService);

                notificationManager.CreateNotificationChannel(channel);

                
            }


        }

        private void DeleteNotificationChannel()
        {
            // Null or blank when this instance created no channel, for example below Android O.
            if (string.IsNullOrWhiteSpace(_channelId))
            {
                return;
            }

            var notificationManager = (NotificationManager)_context.GetSystemService(Context.NotificationService);

            notificationManager.DeleteNotificationChannel(_channelId);

        }
    }

    /// <summary>
    /// Android starts this service for instance-ID intents. OnTokenRefresh runs whenever Firebase
    /// issues a new token.
    /// </summary>
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class HiFirebaseIIDService : FirebaseInstanceIdService
    {
        public override void OnTokenRefresh()
        {
            // UI-test builds skip hub registration entirely.
            if (Core.Constants.UITestBuild)
            {
                return;
            }
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            Log.Info(PushNotificationData.DebugTag, "Token received: " + refreshedToken);

            SendRegistrationToServer(refreshedToken);
        }

        private void SendRegistrationToServer(string token)
        {
            if (Core.Constants.UITestBuild)
            {
                return;
            }
            // Register with Notification Hubs

            try
            {
                // Each token refresh replaces any earlier hub object, and the service itself
                // serves as the Android context.
                PushNotificationData.NotificationHub = new NotificationHub(PushNotificationData.NotificationHubName,
                    PushNotificationData.ListenConnectionString, this);

                // The native registration comes first, and its PNSHandle is reused for the
                // template registration so both target the same device handle.
                var registration = PushNotificationData.NotificationHub.Register(token, PushNotificationData.SubscriptionTags);
                var pnsHandler = registration.PNSHandle;
                var tags = string.Join(", ", registration.Tags);



                // Registered under "defaultTemplate", the name Unregister removes, with the same
                // subscription tags.
                PushNotificationData.NotificationHub.RegisterTemplate(pnsHandler, "defaultTemplate", 
                    PushNotificationData.FCMTemplateBody, PushNotificationData.SubscriptionTags);

                Log.Debug(PushNotificationData.DebugTag, "Successful registration of ID " + registration.RegistrationId);
            }
            catch (System.Exception ex)
            {
                // Errors are logged and swallowed. If the constructor succeeded but a registration
                // call threw, NotificationHub still holds the new instance.
                Log.Error(PushNotificationData.DebugTag, "Error registering device: " + ex.Message);
            }
        }
    }

    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class HiFirebaseMessagingService : FirebaseMessagingService
    {
        public async void SendKeepAlive()
        {
            var intent = new Intent("Critical 10,High 5, Medium 8");
            SendBroadcast(intent);
        }

        // Notification messages supply only title and body. Data-only messages supply body, risk,
        // page and id from the data map, and TryGetValue leaves a variable null when its key is
        // absent.
        public override void OnMessageReceived(RemoteMessage message)
        {
            Log.Debug(PushNotificationData.DebugTag, "Message Received: " + message.From);

            base.OnMessageReceived(message);
            string title = string.Empty;
            string riskStr = string.Empty;
            string messageBody = string.Empty;
            string page = "";
            string id = "";

            var notification = message.GetNotification();


            if (notification != null)
            {
                title = notification.Title;
                messageBody = notification.Body;
            }
            else
            {
                message.Data.TryGetValue("message", out messageBody);
                message.Data.TryGetValue("risk", out riskStr);
                message.Data.TryGetValue("page", out page);
                message.Data.TryGetValue("id", out id);
            }

            // A "timer" message ends here without posting a notification.
            if (messageBody == "timer")
            {
               
                return;
            }

            
            SendNotification(messageBody, title, riskStr,page,id);


            
        }

 




        // Builds a notification whose tap opens HomeView. The extras "message", "page", "id" and
        // "notify" are the ones HomeView.OnCreate reads.
        private void SendNotification(string body, string title = null, string risk = null, string page = null,string id=null)
        {
            var intent = new Intent(this, typeof(HomeView));
            // If HomeView is already in the task, the activities above it are cleared instead of
            // stacking a new copy.
            intent.AddFlags(ActivityFlags.ClearTop);
            intent.PutExtra("message", body);
            
            // id is added only together with a non-empty page.
            if (!string.IsNullOrEmpty(page))
            {
                intent.PutExtra("page", page);
                intent.PutExtra("id", id);
            }
            
            // Risk is added only if it parses as an int. For example, "3" stores 3 under "notify",
            // while null or "high" adds nothing, and HomeView then falls back to -1.
            if (int.TryParse(risk, out var riskItem))
            {
                intent.PutExtra("notify", riskItem);
            }

            // With request code 0 and UpdateCurrent, each new notification rewrites the extras of
            // the same PendingIntent. OneShot lets that intent fire only once.
            var pendingIntent = PendingIntent.GetActivity(this, 0 /* Request code */, intent, PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent);

            var notificationBuilder = new NotificationCompat.Builder(this, PushNotificationData.NotificationChannelName)
                .SetContentTitle("Akita")
                .SetLargeIcon(BitmapFactory.DecodeResource(Resources, Resource.Drawable.ic_launcher))
                .SetSmallIcon(Resource.Drawable.noti)
                .SetContentText(body)
                .SetAutoCancel(true)
                .SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification))
                .SetShowWhen(false)
                .SetPriority(1)
                .SetContentIntent(pendingIntent);



            // On O and later the ID must name an existing channel. Register creates that channel
            // under the same name.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                notificationBuilder.SetChannelId(PushNotificationData.NotificationChannelName);
            }


            var notificationManager = NotificationManager.FromContext(this);
            // The fixed ID 0 means each new message replaces the previous notification instead of
            // adding another.
            notificationManager.Notify(0, notificationBuilder.Build());



        }
    }
}
