/*
 * Android service that puts itself in the foreground with a plain notification. Only an intent
 * carrying the START action does so. Any other start leaves it running in the background, and
 * every start asks the system to restart it if it is killed.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V4.App;

namespace AlreRia.Droid.Services
{
    /// <summary>
    /// Keeps the app in the foreground with a notification once it is started with the START
    /// action.
    /// </summary>
    [Service]
    public class StatusForegroundService : Service
    {
        private const string ACTION_START_SERVICE = "alreria.mob.fgnd.action.START_SERVICE";
        private const string CHANNEL_ID = "location_notification";
        private const int NOTIFICATION_ID = 1001;

        public override IBinder OnBind(Intent intent)
        {
            // No binding is offered; the service is used only through start intents.
            return null;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // A null intent, as after a sticky restart, or any other action skips the
            // notification.
            if (intent?.Action == ACTION_START_SERVICE)
            {
                var notification = new NotificationCompat.Builder(this, CHANNEL_ID)
                    .SetContentTitle("Akita")
                    .SetSmallIcon(Resource.Drawable.noti)
                    .Build();
                StartForeground(NOTIFICATION_ID, notification);
            }
            // Sticky asks Android to recreate the service after it is killed for memory.
            return StartCommandResult.Sticky;
        }
    }
}
