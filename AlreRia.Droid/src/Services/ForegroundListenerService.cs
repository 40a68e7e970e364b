using System;
using Android.App;
using Android.OS;
using AlreRia.Core.Services;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;

namespace AlreRia.Droid.Services
{
    /// <summary>
    /// Listener service.
    /// </summary>
    public class ForegroundListenerService : Java.Lang.Object, Application.IActivityLifecycleCallbacks, IForegroundListenerService
    {
        /// <summary>
        /// Milliseconds to wait after a pause before reporting background. Switching between two of
        /// the app's activities pauses one and resumes the next within this window, so no Paused
        /// event fires.
        /// </summary>
        public static long CheckDelay = 500;
        public static string Tag = "ForegroundListenerService";

        /// <summary>
        /// Starts out paused and in the background, so the first resumed activity raises Resumed.
        /// </summary>
        private bool _paused = true;
        private bool _foreground;
        private Handler _handler = new Handler();
        private Java.Lang.Runnable _check;

        /// <summary>
        /// Occurs when paused.
        /// </summary>
        public event Action Paused = () => { };

        /// <summary>
        /// Occurs when resumed.
        /// </summary>
        public event Action Resumed = () => { };

        /// <summary>
        /// Initializes a new instance of the <see cref="T:AlreRia.Droid.Services.ForegroundListenerService"/> class.
        /// </summary>
        public ForegroundListenerService()
        {
            global::Android.Content.Context context = Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;
            Application app = context as Application;
            // Callbacks are registered only when the context is an Application. Otherwise neither
            // event ever fires.
            app?.RegisterActivityLifecycleCallbacks(this);            
        }

        /// <summary>
        /// Raises the activity resumed event.
        /// </summary>
        /// <param name="activity">Activity.</param>
        public void OnActivityResumed(Activity activity)
        {
            _paused = false;
            // Resumed fires only on the move from background to foreground, not on every activity
            // resume.
            bool wasBackground = !_foreground;
            _foreground = true;

            // Cancels a pending background check so that a quick pause and resume reports nothing.
            if (_check != null)
                _handler.RemoveCallbacks(_check);

            if (wasBackground)
                Resumed();
        }

        /// <summary>
        /// Raises the activity paused event.
        /// </summary>
        /// <param name="activity">Activity.</param>
        public void OnActivityPaused(Activity activity)
        {
            _paused = true;

            if (_check != null)
                _handler.RemoveCallbacks(_check);

            // The check runs on the handler's looper after CheckDelay. It reports Paused only if
            // no activity resumed meanwhile. For example, a pause at 0 ms with no resume by 500 ms
            // raises Paused.
            _handler.PostDelayed(_check = new Java.Lang.Runnable(() => {
                if (_foreground && _paused)
                {
                    _foreground = false;
                    Paused();
                }
            }), CheckDelay);
        }

        /// <summary>
        /// Raises the activity created event.
        /// </summary>
        /// <param name="activity">Activity.</param>
        /// <param name="savedInstanceState">Saved instance state.</param>
        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        { }

        /// <summary>
        /// Raises the activity destroyed event.
        /// </summary>
        /// <param name="activity">Activity.</param>
        public void OnActivityDestroyed(Activity activity)
        { }

        /// <summary>
        /// Raises the activity save instance state event.
        /// </summary>
        /// <param name="activity">Activity.</param>
        /// <param name="outState">Out state.</param>
        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        { }

        /// <summary>
        /// Raises the activity started event.
        /// </summary>
        /// <param name="activity">Activity.</param>
        public void OnActivityStarted(Activity activity)
        { }

        /// <summary>
        /// Raises the activity stopped event.
        /// </summary>
        /// <param name="activity">Activity.</param>
        public void OnActivityStopped(Activity activity)
        { }

        /// <summary>
        /// Dispose this instance.
        /// </summary>
        public void Dispose()
        {
            if (_check != null)
                _handler.RemoveCallbacks(_check);
            // The pending check is removed first so it cannot run after disposal.
            base.Dispose();
        }
    }
}
