// Stand-in for Android.App, Android.Content (+ .PM, .Res), Android.OS and Android.Preferences of
// Xamarin.Android; not the real library. Activities, services, dialogs and notifications are run by
// AndroidHost (Host.cs), which plays the device: one UI thread, the back stack, the resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1
    }

    public enum Importance
    {
        Foreground = 100,
        Visible = 200,
        Service = 300,
        Background = 400
    }

    public enum NotificationImportance
    {
        None = 0,
        Low = 2,
        Default = 3,
        High = 4
    }

    [Flags]
    public enum NotificationFlags
    {
        AutoCancel = 16
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 0x8000000,
        OneShot = 0x40000000
    }

    public enum StartCommandResult
    {
        Sticky = 1,
        NotSticky = 2,
        RedeliverIntent = 3
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
    }

    public class Application : Context
    {
        private readonly List<IActivityLifecycleCallbacks> _callbacks = new List<IActivityLifecycleCallbacks>();

        public static Context Context => AndroidHost.Application;

        public virtual void OnCreate()
        {
        }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            lock (_callbacks)
            {
                _callbacks.Add(callback);
            }
        }

        internal void Dispatch(Action<IActivityLifecycleCallbacks> call)
        {
            IActivityLifecycleCallbacks[] callbacks;
            lock (_callbacks)
            {
                callbacks = _callbacks.ToArray();
            }
            foreach (var callback in callbacks)
            {
                call(callback);
            }
        }

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityStarted(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityStopped(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityDestroyed(Activity activity);
        }
    }

    /// <summary>
    /// The lifecycle methods are called by AndroidHost on the UI thread; the base methods tell the
    /// application's lifecycle callbacks, as Android does.
    /// </summary>
    public class Activity : Context
    {
        private ActionBar _actionBar;
        internal Activity _caller;
        internal int _requestCode = -1;
        internal Result _resultCode = Result.Canceled;
        internal Intent _resultData;
        internal readonly List<Action> _results = new List<Action>();
        internal bool _noHistory, _started, _resumed, _destroyed;

        public Activity()
        {
            Window = new Window(this);
        }

        public Intent Intent { get; set; }
        public Window Window { get; }
        public Application Application => AndroidHost.Application;
        public ActionBar ActionBar => _actionBar ?? (_actionBar = new ActionBar(null) { Title = GetType().GetCustomAttribute<ActivityAttribute>()?.Label });
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed => _destroyed;

        public string Title
        {
            get => ActionBar.Title;
            set => ActionBar.Title = value;
        }

        internal override Activity AsActivity()
        {
            return this;
        }

        public virtual void SetContentView(int layoutResID)
        {
            Window.Content.RemoveAllViews();
            LayoutInflater.From(this).Inflate(layoutResID, Window.Content, true);
        }

        public virtual void SetContentView(View view)
        {
            Window.Content.RemoveAllViews();
            Window.Content.AddView(view);
        }

        public void AddContentView(View view, ViewGroup.LayoutParams @params)
        {
            Window.Content.AddView(view, @params);
        }

        public View FindViewById(int id)
        {
            return Window.DecorView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        /// <summary>The toolbar becomes the action bar and shows the activity's title.</summary>
        public void SetActionBar(Android.Widget.Toolbar toolbar)
        {
            var title = Title;
            _actionBar = new ActionBar(toolbar);
            if (title != null)
            {
                _actionBar.Title = title;
            }
        }

        public void RunOnUiThread(Action action)
        {
            if (AndroidHost.IsUiThread)
            {
                action();
            }
            else
            {
                AndroidHost.Post(action);
            }
        }

        public virtual void Finish()
        {
            if (!IsFinishing)
            {
                IsFinishing = true;
                AndroidHost.Post(() => AndroidHost.FinishNow(this));
            }
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            AndroidHost.StartActivity(this, intent, requestCode);
        }

        public void SetResult(Result resultCode)
        {
            SetResult(resultCode, null);
        }

        public void SetResult(Result resultCode, Intent data)
        {
            _resultCode = resultCode;
            _resultData = data;
        }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
            Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
        }

        protected internal virtual void OnStart()
        {
            Dispatch(c => c.OnActivityStarted(this));
        }

        protected internal virtual void OnRestart()
        {
        }

        protected internal virtual void OnResume()
        {
            Dispatch(c => c.OnActivityResumed(this));
        }

        protected internal virtual void OnPause()
        {
            Dispatch(c => c.OnActivityPaused(this));
        }

        protected internal virtual void OnStop()
        {
            Dispatch(c => c.OnActivityStopped(this));
        }

        protected internal virtual void OnDestroy()
        {
            Dispatch(c => c.OnActivityDestroyed(this));
        }

        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public virtual void OnBackPressed()
        {
            Finish();
        }

        private void Dispatch(Action<Application.IActivityLifecycleCallbacks> call)
        {
            if (!(this is ExternalActivity))
            {
                AndroidHost.Application?.Dispatch(call);
            }
        }
    }

    /// <summary>Another app's screen (camera, file picker, browser, settings) started by an implicit intent.</summary>
    internal sealed class ExternalActivity : Activity
    {
    }

    public class ActionBar : Java.Lang.Object
    {
        private readonly Android.Widget.Toolbar _toolbar;
        private string _title;

        internal ActionBar(Android.Widget.Toolbar toolbar)
        {
            _toolbar = toolbar;
        }

        public bool IsShowing { get; private set; } = true;

        public string Title
        {
            get => _toolbar != null ? _toolbar.Title : _title;
            set
            {
                _title = value;
                if (_toolbar != null)
                {
                    _toolbar.Title = value;
                }
            }
        }

        /// <summary>
        /// Empty body: the up button is not shown here, whereas Android's ActionBar shows it.
        /// </summary>
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp)
        {
        }

        /// <summary>
        /// Empty body: no home icon is shown, unlike Android.
        /// </summary>
        public void SetDisplayShowHomeEnabled(bool showHome)
        {
        }

        public void SetHomeButtonEnabled(bool enabled)
        {
        }

        public void Hide()
        {
            IsShowing = false;
            if (_toolbar != null)
            {
                _toolbar.Visibility = ViewStates.Gone;
            }
        }
    }

    public class ActivityManager : Java.Lang.Object
    {
        public IList<RunningAppProcessInfo> RunningAppProcesses => new List<RunningAppProcessInfo>
        {
            new RunningAppProcessInfo
            {
                Importance = AndroidHost.IsForeground ? Importance.Foreground : Importance.Background,
                PkgList = new[] { AndroidHost.PackageName }
            }
        };

        /// <summary>
        /// maxNum is ignored: the list holds at most one task, the top activity's.
        /// </summary>
        public IList<RunningTaskInfo> GetRunningTasks(int maxNum)
        {
            var top = AndroidHost.TopActivity;
            var tasks = new List<RunningTaskInfo>();
            if (top != null)
            {
                tasks.Add(new RunningTaskInfo { TopActivity = new ComponentName(AndroidHost.PackageName, top.GetType().FullName) });
            }
            return tasks;
        }

        public class RunningAppProcessInfo : Java.Lang.Object
        {
            public Importance Importance { get; internal set; }
            public string[] PkgList { get; internal set; }
        }

        public class RunningTaskInfo : Java.Lang.Object
        {
            public ComponentName TopActivity { get; internal set; }
        }
    }

    /// <summary>
    /// A window over the activity. Show adds it to AndroidHost.Dialogs (OnCreate runs on the first
    /// Show), Dismiss removes it and raises DismissEvent; the back key cancels a cancelable dialog.
    /// </summary>
    public class Dialog : Java.Lang.Object
    {
        private bool _created;
        internal bool _cancelable = true;

        public Dialog(Context context)
        {
            Context = context;
            Window = new Window(context);
        }

        /// <summary>
        /// The theme id is ignored in this stub.
        /// </summary>
        public Dialog(Context context, int themeResId) : this(context)
        {
        }

        public Context Context { get; }
        public Window Window { get; }
        public bool IsShowing { get; private set; }

        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public void SetContentView(int layoutResID)
        {
            Window.Content.RemoveAllViews();
            LayoutInflater.From(Context).Inflate(layoutResID, Window.Content, true);
        }

        public void SetContentView(View view)
        {
            Window.Content.RemoveAllViews();
            Window.Content.AddView(view);
        }

        public View FindViewById(int id)
        {
            return Window.DecorView.FindViewById(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)FindViewById(id);
        }

        public virtual void SetCancelable(bool flag)
        {
            _cancelable = flag;
        }

        public virtual void Show()
        {
            if (IsShowing)
            {
                return;
            }
            if (!_created)
            {
                _created = true;
                OnCreate(null);
            }
            IsShowing = true;
            AndroidHost.Open(AndroidHost._dialogs, this);
        }

        public virtual void Dismiss()
        {
            if (IsShowing)
            {
                IsShowing = false;
                AndroidHost.Close(AndroidHost._dialogs, this);
                DismissEvent?.Invoke(this, EventArgs.Empty);
            }
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            Dismiss();
        }
    }

    /// <summary>
    /// Its window holds a title (android:id/title), a message (android:id/message), the custom view
    /// (android:id/custom) and the buttons android:id/button1 (positive), button2 (negative) and
    /// button3 (neutral); a button runs its handler, then dismisses the dialog.
    /// </summary>
    public class AlertDialog : Dialog
    {
        protected AlertDialog(Context context) : base(context)
        {
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context _context;
            private string _title, _message;
            private View _view;
            private bool _cancelable = true;
            private readonly List<Tuple<int, string, EventHandler<DialogClickEventArgs>>> _buttons = new List<Tuple<int, string, EventHandler<DialogClickEventArgs>>>();

            public Builder(Context context)
            {
                _context = context;
            }

            public Builder SetTitle(string title)
            {
                _title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                _message = message;
                return this;
            }

            public Builder SetView(View view)
            {
                _view = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                _cancelable = cancelable;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return SetButton(-1, text, handler);
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return SetButton(-2, text, handler);
            }

            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return SetButton(-3, text, handler);
            }

            private Builder SetButton(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                _buttons.RemoveAll(b => b.Item1 == which);
                _buttons.Add(Tuple.Create(which, text, handler));
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(_context);
                dialog._cancelable = _cancelable;
                var panel = new LinearLayout(_context);
                if (_title != null)
                {
                    panel.AddView(new TextView(_context) { Id = Android.Resource.Id.Title, Text = _title });
                }
                if (_message != null)
                {
                    panel.AddView(new TextView(_context) { Id = Android.Resource.Id.Message, Text = _message });
                }
                if (_view != null)
                {
                    var custom = new FrameLayout(_context) { Id = Android.Resource.Id.Custom };
                    custom.AddView(_view);
                    panel.AddView(custom);
                }
                foreach (var button in _buttons.OrderByDescending(b => b.Item1))
                {
                    var id = button.Item1 == -1 ? Android.Resource.Id.Button1 : button.Item1 == -2 ? Android.Resource.Id.Button2 : Android.Resource.Id.Button3;
                    var view = new Button(_context) { Id = id, Text = button.Item2 };
                    view.Click += (s, e) =>
                    {
                        button.Item3?.Invoke(dialog, new DialogClickEventArgs(button.Item1));
                        dialog.Dismiss();
                    };
                    panel.AddView(view);
                }
                dialog.SetContentView(panel);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }
        }
    }

    public class Notification : Java.Lang.Object
    {
        /// <summary>"android.title" and "android.text" hold the content title and text.</summary>
        public Bundle Extras { get; } = new Bundle();
        public PendingIntent ContentIntent { get; set; }
        public NotificationFlags Flags { get; set; }
        public int Number { get; set; }
        internal string ChannelId { get; set; }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
        public string Description { get; set; }

        /// <summary>
        /// Empty body: the sound is not stored on the channel, whereas Android keeps it as a
        /// channel setting.
        /// </summary>
        public void SetSound(Android.Net.Uri sound, Android.Media.AudioAttributes audioAttributes)
        {
        }

        /// <summary>
        /// Empty body: the badge setting is not stored, unlike Android.
        /// </summary>
        public void SetShowBadge(bool showBadge)
        {
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        private readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();
        internal readonly List<PendingIntent> _pendingIntents = new List<PendingIntent>();

        internal NotificationManager()
        {
        }

        public static NotificationManager FromContext(Context context)
        {
            return (NotificationManager)context.GetSystemService(Context.NotificationService);
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            _channels[channel.Id] = channel;
        }

        public void DeleteNotificationChannel(string channelId)
        {
            _channels.Remove(channelId);
        }

        /// <summary>As on Android 8 and later, a channel of importance None shows none of its notifications.</summary>
        public void Notify(int id, Notification notification)
        {
            // A notification whose channel id was never created, or which has no channel, is still
            // posted here; on Android 8 and later, a notification without an existing channel is
            // not shown.
            if (notification.ChannelId != null && _channels.TryGetValue(notification.ChannelId, out var channel) && channel.Importance == NotificationImportance.None)
            {
                return;
            }
            AndroidHost.PostNotification(id, notification);
        }

        public void Cancel(int id)
        {
            AndroidHost.CancelNotification(id);
        }
    }

    public class PendingIntent : Java.Lang.Object
    {
        private Intent _intent;
        private readonly int _requestCode;
        private readonly bool _oneShot;
        private readonly List<PendingIntent> _live;

        private PendingIntent(Intent intent, int requestCode, PendingIntentFlags flags, List<PendingIntent> live)
        {
            _intent = intent;
            _requestCode = requestCode;
            _oneShot = flags.HasFlag(PendingIntentFlags.OneShot);
            _live = live;
        }

        /// <summary>
        /// As on Android, a live one for an intent that differs only in its extras, under the same
        /// request code, is handed back: with the new extras only when UpdateCurrent is set.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            var live = NotificationManager.FromContext(context)._pendingIntents;
            // The intent's MIME type and categories are not compared here, whereas Android's
            // Intent.filterEquals compares them too.
            var pending = live.FirstOrDefault(p => p._requestCode == requestCode && p._intent.ComponentType == intent.ComponentType
                && p._intent.Action == intent.Action && p._intent.Data?.ToString() == intent.Data?.ToString());
            if (pending == null)
            {
                pending = new PendingIntent(intent, requestCode, flags, live);
                live.Add(pending);
            }
            else if (flags.HasFlag(PendingIntentFlags.UpdateCurrent))
            {
                pending._intent = intent;
            }
            return pending;
        }

        /// <summary>Starts the activity with the intent, as a tap on the notification does; a one-shot one is then gone.</summary>
        public void Send()
        {
            if (_oneShot)
            {
                _live.Remove(this);
            }
            AndroidHost.StartActivity(null, _intent, -1);
        }
    }

    /// <summary>Started by StartService/StartForegroundService: one instance per type, OnCreate once, OnStartCommand each start.</summary>
    public abstract class Service : Context
    {
        private int _foregroundId;

        public virtual void OnCreate()
        {
        }

        public virtual StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            return StartCommandResult.Sticky;
        }

        public virtual void OnDestroy()
        {
        }

        public abstract IBinder OnBind(Intent intent);

        public void StartForeground(int id, Notification notification)
        {
            _foregroundId = id;
            AndroidHost.PostNotification(id, notification);
        }

        public void StopForeground(bool removeNotification)
        {
            if (removeNotification)
            {
                AndroidHost.CancelNotification(_foregroundId);
            }
        }

        public void StopSelf()
        {
            AndroidHost.StopService(this);
        }
    }
}

namespace Android.Content
{
    public enum FileCreationMode
    {
        Private = 0
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x4000000,
        NewTask = 0x10000000
    }

    public class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string WifiService = "wifi";

        public virtual Context ApplicationContext => AndroidHost.Application;
        public virtual string PackageName => AndroidHost.PackageName;
        public virtual Resources Resources => AndroidHost.Resources;
        public virtual AssetManager Assets { get; } = new AssetManager();
        public virtual ContentResolver ContentResolver { get; } = new ContentResolver();
        public virtual PackageManager PackageManager { get; } = new PackageManager();

        internal virtual Activity AsActivity()
        {
            return null;
        }

        public virtual Java.Lang.Object GetSystemService(string name)
        {
            return AndroidHost.GetSystemService(name);
        }

        public string GetString(int resId)
        {
            return Resources.GetString(resId);
        }

        public virtual void StartActivity(Intent intent)
        {
            AndroidHost.StartActivity(this, intent, -1);
        }

        public virtual ComponentName StartService(Intent service)
        {
            return AndroidHost.StartService(service);
        }

        /// <summary>
        /// Same as StartService: nothing requires the service to call StartForeground afterwards,
        /// whereas Android stops an app that fails to do so in time.
        /// </summary>
        public virtual ComponentName StartForegroundService(Intent service)
        {
            return AndroidHost.StartService(service);
        }

        /// <summary>
        /// Empty body: no receiver gets the broadcast, unlike Android.
        /// </summary>
        public virtual void SendBroadcast(Intent intent)
        {
        }

        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return AndroidHost.Preferences(name);
        }
    }

    /// <summary>
    /// Only AsActivity goes through to the base context; every other member is Context's own and
    /// not forwarded as in Android's ContextWrapper.
    /// </summary>
    public class ContextWrapper : Context
    {
        public ContextWrapper(Context @base)
        {
            BaseContext = @base;
        }

        public Context BaseContext { get; }

        internal override Activity AsActivity()
        {
            return BaseContext?.AsActivity();
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        private Bundle _extras;

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri) : this(action)
        {
            Data = uri;
        }

        public Intent(Context packageContext, System.Type type)
        {
            ComponentType = type;
            Component = new ComponentName(AndroidHost.PackageName, type.FullName);
        }

        internal System.Type ComponentType { get; }
        public ComponentName Component { get; }
        public string Action { get; private set; }
        public Android.Net.Uri Data { get; internal set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        public Bundle Extras => _extras;

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Put(ExtraIntent, target);
            return chooser.PutExtra(ExtraTitle, title);
        }

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetType(string type)
        {
            Type = type;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent PutExtra(string name, string value)
        {
            return Put(name, value);
        }

        public Intent PutExtra(string name, int value)
        {
            return Put(name, value);
        }

        public string GetStringExtra(string name)
        {
            return _extras?.GetString(name);
        }

        public int GetIntExtra(string name, int defaultValue)
        {
            return _extras != null && _extras.Map.TryGetValue(name, out var value) && value is int i ? i : defaultValue;
        }

        internal Intent Put(string name, object value)
        {
            (_extras ?? (_extras = new Bundle())).Map[name] = value;
            return this;
        }

        public override string ToString()
        {
            return "Intent { " + (Action != null ? "act=" + Action + " " : "") + (Data != null ? "dat=" + Data + " " : "")
                + (Type != null ? "typ=" + Type + " " : "") + (ComponentType != null ? "cmp=" + ComponentType.FullName + " " : "") + "}";
        }
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public string PackageName { get; }
        public string ClassName { get; }
    }

    /// <summary>No content providers on this device: every query finds nothing.</summary>
    public class ContentResolver : Java.Lang.Object
    {
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            return null;
        }
    }

    public static class ContentUris
    {
        public static Android.Net.Uri WithAppendedId(Android.Net.Uri contentUri, long id)
        {
            return Android.Net.Uri.Parse(contentUri + "/" + id);
        }
    }

    public interface ISharedPreferences : IJavaObject
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor : IJavaObject
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message)
        {
        }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1
    }

    public enum Permission
    {
        Granted = 0,
        Denied = -1
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; internal set; }
        public string VersionName { get; internal set; }
    }

    /// <summary>Knows the one installed package: the app, as its manifest describes it.</summary>
    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// The flags are ignored, and only the package name and version are filled in.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != AndroidHost.PackageName)
            {
                throw new NameNotFoundException(packageName);
            }
            return new PackageInfo { PackageName = packageName, VersionName = AndroidHost.VersionName };
        }

        public class NameNotFoundException : Java.Lang.Throwable
        {
            public NameNotFoundException(string name) : base(name)
            {
            }
        }
    }
}

namespace Android.Content.Res
{
    public class AssetManager : Java.Lang.Object
    {
    }

    /// <summary>Reads the app's Resources folder through the generated Resource class (AndroidHost).</summary>
    public class Resources : Java.Lang.Object
    {
        internal Resources()
        {
        }

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics(AndroidHost.ScreenWidth, AndroidHost.ScreenHeight, AndroidHost.Density);

        public string GetString(int id)
        {
            return AndroidHost.Table.Value("string", id);
        }

        public Color GetColor(int id)
        {
            return Color.ParseColor(AndroidHost.Table.Value("color", id));
        }

        /// <summary>
        /// Any id gives a drawable, with no check; Android throws NotFoundException for an id it
        /// does not have.
        /// </summary>
        public Drawable GetDrawable(int id)
        {
            return new Drawable { ResourceId = id };
        }

        /// <summary>
        /// defPackage is ignored; only the app's own table is searched.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            return AndroidHost.Table.Id(defType, name);
        }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        O = 26,
        P = 28
    }

    public static class Build
    {
        /// <summary>
        /// Fixed strings, not read from a device.
        /// </summary>
        public static string Model => "Stand-in Phone";
        public static string Brand => "standin";
        public static string Manufacturer => "standin";
        public static string Hardware => "standin";
        public static string Device => "standin";

        public static class VERSION
        {
            /// <summary>
            /// Always reports API level 28 and release "9", whatever the host is.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.P;
            public static string Sdk => ((int)SdkInt).ToString();
            public static string Release => "9";
        }
    }

    public interface IBinder : IJavaObject
    {
    }

    internal class Binder : Java.Lang.Object, IBinder
    {
        internal static readonly Binder Token = new Binder();
    }

    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Map = new Dictionary<string, object>();

        public Java.Lang.Object Get(string key)
        {
            return Map.TryGetValue(key, out var value) ? value as Java.Lang.Object : null;
        }

        public string GetString(string key)
        {
            return Map.TryGetValue(key, out var value) ? value as string : null;
        }

        public void PutString(string key, string value)
        {
            Map[key] = value;
        }

        public bool ContainsKey(string key)
        {
            return Map.ContainsKey(key);
        }
    }

    /// <summary>There is one looper with a queue: the UI thread's (AndroidHost).</summary>
    public sealed class Looper : Java.Lang.Object
    {
        private Looper()
        {
        }

        public static Looper MainLooper { get; } = new Looper();

        public static Looper MyLooper()
        {
            return AndroidHost.IsUiThread ? MainLooper : null;
        }
    }

    /// <summary>Posts to the UI thread's queue, whichever thread creates it.</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler()
        {
        }

        /// <summary>
        /// The looper is ignored: posts always go to the UI thread's queue, even for a looper that
        /// Android would run on another thread.
        /// </summary>
        public Handler(Looper looper)
        {
        }

        public bool Post(Action action)
        {
            return PostDelayed(action, 0);
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            AndroidHost.Loop.Post(action, delayMillis, action);
            return true;
        }

        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis)
        {
            AndroidHost.Loop.Post(r.Run, delayMillis, r);
            return true;
        }

        public void RemoveCallbacks(Java.Lang.IRunnable r)
        {
            AndroidHost.Loop.Remove(r);
        }

        public void RemoveCallbacks(Action action)
        {
            AndroidHost.Loop.Remove(action);
        }
    }

    /// <summary>The external storage is the folder "sdcard" in the data folder.</summary>
    public static class Environment
    {
        public static string DirectoryDownloads => "Download";
        /// <summary>
        /// Always "mounted", whatever the state of the folder.
        /// </summary>
        public static string ExternalStorageState => "mounted";
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Path.Combine(AndroidHost.DataDir, "sdcard"));
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static ISharedPreferences GetDefaultSharedPreferences(Context context)
        {
            return context.GetSharedPreferences(context.PackageName + "_preferences", FileCreationMode.Private);
        }
    }
}
