/*
 * Main screen activity. OnCreate subscribes to view-model events and the global logout, and
 * creates a local notification channel. It then starts a foreground status service and refreshes
 * the Firebase instance ID on a worker thread. Finally it reads extras from the launching intent,
 * such as those PushNotificationService puts on its notifications, into global constants, and
 * opens a link or a page. View-model events later post an alert-count notification, open the
 * store, or redraw GexaView and check the subscription purchase. OnResume reloads loyalty points
 * and statistics each time the screen returns.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Firebase.Iid;
using Firebase.Messaging;
using AlreRia.Core;
using AlreRia.Core.ViewModels;
using AlreRia.Droid.CustomVievs;
using AlreRia.Droid.Http;
using AlreRia.Droid.Services;
using Plugin.CurrentActivity;
using Plugin.InAppBilling;
using Plugin.InAppBilling.Abstractions;

namespace AlreRia.Droid.Views
{
    [Activity(Label = "Akita",ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/AppTheme")]
    public class HomeView : BaseView<HomeViewModel>
    {
        /// <summary>
        /// The fixed ID makes each alert notification replace the previous one.
        /// </summary>
        private int NOTIFICATION_ID = 1000;
        /// <summary>
        /// ID of the channel that CreateNotificationChannel creates and SendNotification posts to.
        /// </summary>
        private string CHANNEL_ID = "location_notification";
        private string COUNT_KEY = "count";

        static readonly string TAG = typeof(HomeView).FullName;

        protected override void OnCreate(Bundle savedInstanceState)
        {

            base.OnCreate(savedInstanceState);

            
            // Created before subscribing to OnAlerts, so the channel already exists when an alert
            // is posted on O and later.
            CreateNotificationChannel();
            ViewModel.OnAlerts += SendNotification;
            // Constants.Logout is static, so this handler keeps the activity reachable until
            // OnDestroy removes it.
            Constants.Logout += Close;


            // The billing plugin used by GetPurchseInfo finds the hosting activity through
            // CrossCurrentActivity.
            CrossCurrentActivity.Current.Activity = this;
            ViewModel.OpenStore += OpenStore;

            ViewModel.AlreRiaProblem += SetAlreRiaState;

            SetContentViewBase(Resource.Layout.home, string.Empty);

            var intent = new Intent(this, typeof(StatusForegroundService));
            intent.SetAction("alreria.mob.fgnd.action.START_SERVICE");
            // From Android O a service started this way must go through StartForegroundService,
            // after which the service has to promote itself to the foreground.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
            {
                StartForegroundService(intent);
            }
            else
            {
                StartService(intent);
            }
            // Runs on a worker thread so the instance-ID calls do not block the UI thread.
            Task.Run(() =>
            {
                FirebaseInstanceId instance = FirebaseInstanceId.Instance;
                // Deletes the instance ID, then reads the token and requests one for the sender
                // with the messaging scope. Both values are only written to the debug log.
                instance.DeleteInstanceId();

                
                Android.Util.Log.Debug("TAG", "{0} {1}", instance.Token, instance.GetToken("YOUR_FCM_SENDER_ID", FirebaseMessaging.InstanceIdScope));
            });

            NetworkStatusMonitor monitor = new NetworkStatusMonitor();
            monitor.UpdateNetworkStatus();
            // Only the disconnected state shows the spinner. This class's override also shows the
            // view model's no-internet state.
            if (monitor.State == NetworkState.Disconnected)
            {
                ShowSpinner();

            }

            // Falls back to -1 when the launching intent has no "notify" extra, for example when a
            // push risk value did not parse.
            Constants.RiskItem = Intent.GetIntExtra("notify", -1);

            string page = "";
            string id = "";
            if (Intent.Extras != null)
            {
                // Global flag. ServiceProvidersView.OnResume starts a purchase when it is 1 and
                // resets it to 0.
                Constants.PushAction = Intent.GetIntExtra("action", 0);

                string link = Intent.GetStringExtra("link");
                page = Intent.GetStringExtra("page");
                id = Intent.GetStringExtra("id");
                if (!String.IsNullOrEmpty(link))
                {
                    // Any non-empty link is opened at once in whatever app handles its URI.
                    OpenLink(link);
                }
            }

            if (Constants.TestBuild)
            {
                FindViewById<TextView>(Resource.Id.debugView).Visibility = ViewStates.Visible;
            }
            else {
                FindViewById<TextView>(Resource.Id.debugView).Visibility = ViewStates.Gone;
            }



            SendOSVersion();
            // The page opens last, after the view and services are set up, and only if the intent
            // carried one.
            if (!string.IsNullOrEmpty(page))
            {
                ViewModel.OpenPage(page, id);
            }
        }

        /// <summary>
        /// Posts the view model's critical, high and medium counts on the local channel, for
        /// example "Critical3, High 1, Medium 0".
        /// </summary>
        void SendNotification()
        {
            var channelId = CHANNEL_ID;
            var largeIcon = BitmapFactory.DecodeResource(Resources, Resource.Drawable.ic_launcher);
            var notification = new NotificationCompat.Builder(this, channelId).SetAutoCancel(true)
                .SetContentTitle("Akita alerts")
                .SetNumber(0)
                .SetLargeIcon(largeIcon)
                .SetSmallIcon(Resource.Drawable.noti)
                .SetContentText($"Critical{ViewModel.CriticalAlert}, High {ViewModel.HighAlert}, Medium {ViewModel.MiddleAlert}");


            var alertNotice = NotificationManagerCompat.From(this);

           alertNotice.Notify(NOTIFICATION_ID, notification.Build());


        }
        void OpenStore()
        {
            // Tries the Play Store app through a market: URI first. ActivityNotFoundException
            // means nothing handles that URI, so the web listing opens instead.
            try
            {
                
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=com.alreria.mob")));
            }
            catch (ActivityNotFoundException)
            {
                StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("http://play.google.com/store/apps/details?id=com.alreria.mob")));
            }
        }

        void LaunchMarket()
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse("market://details?id=" + PackageName);
            Intent myAppLinkToMarket = new Intent(Intent.ActionView, uri);
            try
            {
                StartActivity(myAppLinkToMarket);
            }
            catch (ActivityNotFoundException)
            {
            }
        } 

        void SetAlreRiaState(bool[] sectors,int problem)
        {
            // GetPurchseInfo is async void, so the GexaView update below runs without waiting for
            // the billing lookup.
            GetPurchseInfo("com.alreria.mob.standard");
            GexaView gexaView =FindViewById<GexaView>(Resource.Id.gexaView);
            
            gexaView.Sectors = sectors;
            gexaView.Show();

            ViewModel.IsAkitaOn();
            
            FirebaseMessaging.Instance.Notify();
        }
        private void OpenLink(string url)
        {
            Android.Net.Uri uri = Android.Net.Uri.Parse(url);
            Intent linkIntent = new Intent(Intent.ActionView, uri);

            StartActivity(linkIntent);
        }

        void GoSubscription(object sender, EventArgs e)
        {
            
            ViewModel.GoSubscription();
        }

        void Close()
        {
            Finish();
        }

        void SendOSVersion()
        {
            var release = Build.VERSION.Sdk;

            // For example, brand X, model Y, SDK 28 and release 9 send "X Y" and "API 28 VER 9".
            ViewModel.SendOsVersion( Build.Brand+" "+Build.Model, "API "+release+" VER "+Build.VERSION.Release);
            
        }


        /// <summary>
        /// Connects to billing and lists subscription purchases. It reports the Id of each one in
        /// Purchased state whose ProductId matches. A failed connection returns quietly, and any
        /// exception ends the lookup without a report.
        /// </summary>
        async void GetPurchseInfo(string productId)
        {
            try
            {
                var connected = await CrossInAppBilling.Current.ConnectAsync();

                if (!connected)
                {
                    return;
                }

                var purchases = await CrossInAppBilling.Current.GetPurchasesAsync(ItemType.Subscription);
                if (purchases != null && purchases.Count() > 0)
                {
                    foreach(var purchase in purchases)
                    {
                        if(purchase.ProductId == productId && purchase.State == Plugin.InAppBilling.Abstractions.PurchaseState.Purchased)
                        {
                            ViewModel.SendSubscription(purchase.Id);
                        }
                    }
                     
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Both loads are awaited in turn before the points text changes. A null LoyaltyPoints
        /// leaves the previous text.
        /// </summary>
        protected override async void OnResume()
        {
            base.OnResume();
            await ViewModel.GetLoyalti();

            await ViewModel.GetStatistic();

            if (ViewModel.LoyaltyPoints != null)
            {
                FindViewById<TextView>(Resource.Id.currentPointText).Text = $"{ViewModel.LoyaltyPoints}";
            }
          
        }

        protected override void OnDestroy()
        {
            Constants.Logout -= Close;
            base.OnDestroy();
        }

        /// <summary>
        /// Calls the base spinner first, then the view model's no-internet state. HideSpinner
        /// mirrors this.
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

        void SetBackground()
        {
            RelativeLayout grid = FindViewById<RelativeLayout>(Resource.Id.backgroundTop);
            var d = (HomeViewModel)DataContext;
        }

        void CreateNotificationChannel()
        {
            // Channels exist only from Android O, and older versions ignore the builder's channel
            // ID.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                return;
            }

            var description = GetString(Resource.String.channel_description);
            var channel = new NotificationChannel(CHANNEL_ID, "Local Notifications", NotificationImportance.Default)
            {
                Description = description
            };

            var notificationManager = (NotificationManager)GetSystemService(NotificationService);
            // No sound, badge shown. Calling this again on each OnCreate with the same ID does not
            // reset settings the user has changed.
            channel.SetSound(null, null);
            channel.SetShowBadge(true);
            notificationManager.CreateNotificationChannel(channel);
        }
    }

    public class MyReceiver : BroadcastReceiver
    {
        private Action _sendKeepAlive;
        public MyReceiver(Action sendKeepAlive)
        {

            _sendKeepAlive = sendKeepAlive;
        }
        public override  void OnReceive(Context context, Intent intent)
        {
        }

    }

    /// <summary>
    /// Pairs a recipient string with a Noti payload in public fields.
    /// </summary>
    class Mes
    {
        public string to;
        public Noti notification;
        public Mes(string to, Noti notification)
        {
            this.to = to;
            this.notification = notification;
        }

    }

    /// <summary>
    /// Title and text pair carried by Mes.
    /// </summary>
    class Noti
    {
        public string title;
        public string text;
        public Noti( string title, string text)
        {
            this.title = title;
            this.text = text;
        }
    }

}
