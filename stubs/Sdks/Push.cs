// Stand-in for Firebase Cloud Messaging (Firebase.Iid, Firebase.Messaging) and Azure Notification
// Hubs (WindowsAzure.Messaging) as bound by Xamarin; not the real libraries. The token is made up on
// the device; messages arrive through SdkHost.DeliverPush; the hub keeps the registration
// (SdkHost.HubRegistration, the template one once registered) and writes it to the log.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        private string _token;

        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        /// <summary>A new token (the first, or the first after DeleteInstanceId) is told to the app's FirebaseInstanceIdService.</summary>
        public string Token
        {
            get
            {
                if (_token == null)
                {
                    _token = "fcm-" + Guid.NewGuid().ToString("N");
                    AndroidHost.Post(() => AndroidHost.ServiceFor<FirebaseInstanceIdService>("com.google.firebase.INSTANCE_ID_EVENT")?.OnTokenRefresh());
                }
                return _token;
            }
        }

        public string GetToken(string authorizedEntity, string scope)
        {
            // Both arguments are ignored here, and every call returns the one device-made token.
            // The real call requests a token for that sender and scope.
            return Token;
        }

        public void DeleteInstanceId()
        {
            _token = null;
        }
    }

    public class FirebaseInstanceIdService : Service
    {
        public virtual void OnTokenRefresh()
        {
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }
    }
}

namespace Firebase.Messaging
{
    public class FirebaseMessaging : Java.Lang.Object
    {
        public const string InstanceIdScope = "FCM";

        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }
    }

    public class RemoteMessage : Java.Lang.Object
    {
        private readonly Notification _notification;

        internal RemoteMessage(IDictionary<string, string> data, Notification notification)
        {
            Data = data;
            _notification = notification;
        }

        /// <summary>
        /// A fixed sender in this stub, where FCM gives the sender of the message.
        /// </summary>
        public string From => "standin-sender";
        public IDictionary<string, string> Data { get; }

        public Notification GetNotification()
        {
            return _notification;
        }

        public class Notification : Java.Lang.Object
        {
            internal Notification(string title, string body)
            {
                Title = title;
                Body = body;
            }

            public string Title { get; }
            public string Body { get; }
        }
    }
}

namespace WindowsAzure.Messaging
{
    public class NotificationHub : Java.Lang.Object
    {
        private readonly string _path;

        /// <summary>
        /// The connection string and context are ignored, and no hub is contacted, while the real
        /// client registers with the hub service.
        /// </summary>
        public NotificationHub(string notificationHubPath, string connectionString, Context context)
        {
            _path = notificationHubPath;
        }

        public Registration Register(string pnsHandle, params string[] tags)
        {
            return Keep(new Registration(pnsHandle, tags));
        }

        public TemplateRegistration RegisterTemplate(string pnsHandle, string templateName, string template, params string[] tags)
        {
            return (TemplateRegistration)Keep(new TemplateRegistration(pnsHandle, tags, templateName, template));
        }

        /// <summary>Drops the native registration; a template registration stays until UnregisterTemplate.</summary>
        public void Unregister()
        {
            if (!(SdkHost.HubRegistration is TemplateRegistration))
            {
                SdkHost.HubRegistration = null;
            }
            AndroidHost.Log("I/NotificationHub: " + _path + " unregister");
        }

        public void UnregisterTemplate(string templateName)
        {
            if (SdkHost.HubRegistration is TemplateRegistration t && t.TemplateName == templateName)
            {
                SdkHost.HubRegistration = null;
            }
            AndroidHost.Log("I/NotificationHub: " + _path + " unregister template " + templateName);
        }

        private Registration Keep(Registration registration)
        {
            SdkHost.HubRegistration = registration;
            AndroidHost.Log("I/NotificationHub: " + _path + " register " + registration.PNSHandle + " tags " + string.Join(",", registration.Tags)
                + (registration is TemplateRegistration t ? " template " + t.TemplateName : ""));
            return registration;
        }
    }

    public class Registration : Java.Lang.Object
    {
        internal Registration(string pnsHandle, string[] tags)
        {
            PNSHandle = pnsHandle;
            Tags = tags ?? new string[0];
        }

        public string PNSHandle { get; }
        public ICollection<string> Tags { get; }
        /// <summary>
        /// Made locally at random here, whereas the hub service assigns registration ids.
        /// </summary>
        public string RegistrationId { get; } = Guid.NewGuid().ToString("N");
    }

    public class TemplateRegistration : Registration
    {
        internal TemplateRegistration(string pnsHandle, string[] tags, string templateName, string template) : base(pnsHandle, tags)
        {
            TemplateName = templateName;
            Template = template;
        }

        public string TemplateName { get; }
        public string Template { get; }
    }
}
