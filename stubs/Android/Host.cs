// Stand-in only, not Android API: AndroidHost plays the device for the phone example and the tests.
// It boots the app (manifest, resources, data folder), runs the one UI thread with its message
// queue and SynchronizationContext, keeps the back stack, the open dialogs and popup menus, the
// toasts and notifications, the services, and answers for the other apps (camera, file picker,
// browser, settings) an implicit intent opens. Its log is standard error.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Locations;
using Android.Net;
using Android.Net.Wifi;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.App
{
    public static class AndroidHost
    {
        internal const int ScreenWidth = 1080, ScreenHeight = 1920;
        internal const float Density = 3;
        internal static readonly XNamespace AndroidNs = View.AndroidNs;
        private static readonly object Gate = new object();
        private static readonly List<Activity> _stack = new List<Activity>();
        internal static readonly List<Dialog> _dialogs = new List<Dialog>();
        internal static readonly List<PopupMenu> _popups = new List<PopupMenu>();
        private static readonly List<string> _toasts = new List<string>();
        private static readonly List<Notice> _notices = new List<Notice>(), _newNotices = new List<Notice>();
        private static readonly List<Exception> _crashes = new List<Exception>();
        private static readonly Dictionary<System.Type, Service> _services = new Dictionary<System.Type, Service>();
        private static readonly Dictionary<string, SharedPreferences> _preferences = new Dictionary<string, SharedPreferences>();
        private static Dictionary<string, Java.Lang.Object> _systemServices;
        private static int _startId;

        static AndroidHost()
        {
            new HttpWatch();
        }

        public static Assembly AppAssembly { get; private set; }
        public static string AppDir { get; private set; }
        public static string DataDir { get; private set; }
        public static string PackageName { get; private set; }
        public static string VersionName { get; private set; }
        public static Application Application { get; private set; }
        public static string WifiSsid { get; private set; }
        public static int WifiFrequency { get; private set; }
        public static string WifiBssid { get; private set; }
        internal static Resources Resources { get; private set; }
        internal static ResourceTable Table { get; private set; }
        internal static UiLoop Loop { get; private set; }

        /// <summary>
        /// Starts the app: reads appDir/Properties/AndroidManifest.xml (package, versionName) and
        /// appDir/Resources, keeps SharedPreferences under dataDir, creates the Application and
        /// starts the [Activity(MainLauncher = true)] activity on a new UI thread. Returns at once;
        /// WaitIdle waits for the first screen. A second Boot drops the first app.
        /// </summary>
        public static void Boot(Assembly app, string appDir, string dataDir)
        {
            Shutdown();
            AppAssembly = app;
            AppDir = appDir;
            DataDir = dataDir;
            Directory.CreateDirectory(dataDir);
            var manifest = XDocument.Load(Path.Combine(appDir, "Properties", "AndroidManifest.xml")).Root;
            PackageName = (string)manifest.Attribute("package");
            VersionName = (string)manifest.Attribute(AndroidNs + "versionName");
            foreach (var name in app.GetReferencedAssemblies())
            {
                Assembly.Load(name);
            }
            Table = new ResourceTable(app, appDir);
            Resources = new Resources();
            _systemServices = new Dictionary<string, Java.Lang.Object>
            {
                [Context.ActivityService] = new ActivityManager(),
                [Context.ConnectivityService] = new ConnectivityManager(),
                [Context.InputMethodService] = new InputMethodManager(),
                [Context.LocationService] = new LocationManager(),
                [Context.NotificationService] = new NotificationManager(),
                [Context.WifiService] = new WifiManager()
            };
            Application = new Application();
            Loop = new UiLoop();
            var launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            Post(() =>
            {
                Application.OnCreate();
                Launch(null, new Intent(Application, launcher).SetAction(Intent.ActionMain).AddFlags(ActivityFlags.NewTask), -1);
            });
        }

        /// <summary>Stops the UI thread and forgets the app's state (no lifecycle calls).</summary>
        public static void Shutdown()
        {
            Loop?.Stop();
            Loop = null;
            lock (Gate)
            {
                _stack.Clear();
                _dialogs.Clear();
                _popups.Clear();
                _toasts.Clear();
                _notices.Clear();
                _newNotices.Clear();
                _crashes.Clear();
                _services.Clear();
                _preferences.Clear();
            }
        }

        // The UI thread

        public static bool IsUiThread => Loop != null && Loop.IsCurrent;

        /// <summary>Queues the action on the UI thread.</summary>
        public static void Post(Action action)
        {
            Loop.Post(action, 0, null);
        }

        /// <summary>Runs the action on the UI thread and waits for it; its exception is thrown here.</summary>
        public static void Run(Action action)
        {
            Loop.Send(s => action(), null);
        }

        public static T Run<T>(Func<T> func)
        {
            var result = default(T);
            Loop.Send(s => result = func(), null);
            return result;
        }

        /// <summary>
        /// Waits until the UI queue is empty (delayed messages included) and no HttpClient request is
        /// in flight, and it stays so for 100 ms; false when that takes longer than timeoutMs.
        /// </summary>
        public static bool WaitIdle(int timeoutMs = 10000)
        {
            var clock = Stopwatch.StartNew();
            var quietSince = -1L;
            while (clock.ElapsedMilliseconds < timeoutMs)
            {
                if (Loop.IsIdle && HttpWatch.InFlight == 0)
                {
                    if (quietSince < 0)
                    {
                        quietSince = clock.ElapsedMilliseconds;
                    }
                    else if (clock.ElapsedMilliseconds - quietSince >= 100)
                    {
                        return true;
                    }
                }
                else
                {
                    quietSince = -1;
                }
                Thread.Sleep(5);
            }
            return false;
        }

        /// <summary>Exceptions the UI thread did not handle (each is also written to the log); Android would crash.</summary>
        public static IReadOnlyList<Exception> Crashes => Snapshot(_crashes);

        // What is on the screen (read them inside Run to see a steady state)

        /// <summary>The app's activities, bottom to top.</summary>
        public static IReadOnlyList<Activity> Activities => Snapshot(_stack).Where(a => !(a is ExternalActivity)).ToList();

        /// <summary>The app's topmost activity (another app may be over it: see ExternalIntent).</summary>
        public static Activity TopActivity => Activities.LastOrDefault();

        /// <summary>The intent of the other app's screen on top (camera, picker, browser, settings), or null.</summary>
        public static Intent ExternalIntent => (Snapshot(_stack).LastOrDefault() as ExternalActivity)?.Intent;

        /// <summary>The open dialogs of the top screen; a screen's dialogs are hidden with it.</summary>
        public static IReadOnlyList<Dialog> Dialogs => Snapshot(_dialogs).Where(d => d.Context?.AsActivity() == null || d.Context.AsActivity() == TopActivity).ToList();
        public static IReadOnlyList<PopupMenu> PopupMenus => Snapshot(_popups);

        /// <summary>The notifications posted and not cancelled.</summary>
        public static IReadOnlyList<Notice> Notifications => Snapshot(_notices);

        internal static bool IsForeground => Snapshot(_stack).Any(a => a._resumed && !(a is ExternalActivity));

        public static List<string> TakeToasts()
        {
            return Take(_toasts);
        }

        /// <summary>The notifications posted since the last call.</summary>
        public static List<Notice> TakeNotifications()
        {
            return Take(_newNotices);
        }

        /// <summary>"x" for the app's Resource.Id.x, "android:x" for a framework id, null for none.</summary>
        public static string IdName(int id)
        {
            return Table.IdName(id);
        }

        /// <summary>"drawable/x" for the image an ImageView shows, null for none.</summary>
        public static string ImageName(ImageView view)
        {
            return view.Drawable == null ? null : Table.Name(view.Drawable.ResourceId);
        }

        /// <summary>The colours a view drew last, each by its colour resource's name or else as #AARRGGBB.</summary>
        public static IReadOnlyList<string> Drawn(View view)
        {
            return view._canvas?._drawn.Select(Table.ColorName).ToList() ?? new List<string>();
        }

        /// <summary>The id for "x" or "android:x"; 0 when there is none.</summary>
        public static int IdOf(string name)
        {
            return Table.ResolveId(name.StartsWith("android:") ? "@android:id/" + name.Substring(8) : "@id/" + name);
        }

        // The user and the other apps (all queued on the UI thread)

        /// <summary>A tap: clicks the view if it is shown and enabled.</summary>
        public static void Tap(View view)
        {
            Post(() =>
            {
                if (view.IsShown && view.Enabled)
                {
                    view.PerformClick();
                }
            });
        }

        public static void LongTap(View view)
        {
            Post(() =>
            {
                if (view.IsShown && view.Enabled)
                {
                    view.PerformLongClick();
                }
            });
        }

        /// <summary>Focuses the text field and replaces its text.</summary>
        public static void Type(TextView view, string text)
        {
            Post(() =>
            {
                view.RequestFocus();
                view.Text = text;
            });
        }

        /// <summary>A tap on row N of a list: its ItemClick.</summary>
        public static void TapRow(AdapterView list, int position)
        {
            // The row's position is used as its id and as the child index. A real tap on Android
            // passes the adapter's GetItemId for that row, and GetChildAt counts only the rows on
            // screen.
            Post(() => list.PerformItemClick(list.GetChildAt(position), position, position));
        }

        public static void LongTapRow(AdapterView list, int position)
        {
            Post(() => list.PerformItemLongClick(list.GetChildAt(position), position, position));
        }

        public static void PressMenuItem(PopupMenu menu, int itemId)
        {
            Post(() =>
            {
                var item = menu.Menu.FindItem(itemId);
                if (item != null && item.IsVisible)
                {
                    menu.Click(item);
                }
            });
        }

        /// <summary>The back key: closes a popup menu, else another app's screen on top, else cancels a cancelable dialog, else OnBackPressed of the top screen.</summary>
        public static void Back()
        {
            Post(() =>
            {
                if (_popups.Count > 0)
                {
                    _popups.Last().Dismiss();
                }
                else if (_stack.LastOrDefault() is ExternalActivity external)
                {
                    external.OnBackPressed();
                }
                else if (Dialogs.Count > 0)
                {
                    if (Dialogs.Last()._cancelable)
                    {
                        Dialogs.Last().Cancel();
                    }
                }
                else
                {
                    _stack.LastOrDefault()?.OnBackPressed();
                }
            });
        }

        /// <summary>A tap on a posted notification: its content intent, then auto-cancel.</summary>
        public static void TapNotification(Notice notice)
        {
            Post(() =>
            {
                if ((notice.Notification.Flags & NotificationFlags.AutoCancel) != 0)
                {
                    CancelNotification(notice.Id);
                }
                notice.Notification.ContentIntent?.Send();
            });
        }

        /// <summary>The other app on top (ExternalIntent) finishes with this result; the app gets it in OnActivityResult.</summary>
        public static void AnswerExternal(Result result, Intent data)
        {
            Post(() =>
            {
                if (_stack.LastOrDefault() is ExternalActivity external)
                {
                    external.SetResult(result, data);
                    external.Finish();
                }
            });
        }

        /// <summary>
        /// The camera takes the image at path (the "data" extra, a Bitmap) or the file picker returns
        /// it (Data = file:// URI), whichever the other app on top is.
        /// </summary>
        public static void Pick(string path)
        {
            var external = ExternalIntent;
            var data = new Intent();
            if (external?.Action == "android.media.action.IMAGE_CAPTURE")
            {
                data.Put("data", BitmapFactory.DecodeFile(path));
            }
            else
            {
                data.Data = Android.Net.Uri.Parse("file://" + Path.GetFullPath(path));
            }
            AnswerExternal(Result.Ok, data);
        }

        /// <summary>The phone's current Wi-Fi (kept across boots); a null ssid means not connected.</summary>
        public static void SetWifi(string ssid, int frequency = 2437, string bssid = "00:11:22:33:44:55")
        {
            WifiSsid = ssid;
            WifiFrequency = frequency;
            WifiBssid = bssid;
        }

        /// <summary>Queues OnActivityResult on the activity (for the stand-ins of SDKs that answer through it).</summary>
        public static void DeliverResult(Activity activity, int requestCode, Result resultCode, Intent data)
        {
            Post(() => activity.OnActivityResult(requestCode, resultCode, data));
        }

        /// <summary>
        /// On the UI thread: the app's service of type T (or a subclass) whose [IntentFilter] has the
        /// action, created (OnCreate) when not running; null when the app has none.
        /// </summary>
        public static T ServiceFor<T>(string action) where T : Service
        {
            var type = AppAssembly.GetTypes().FirstOrDefault(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(action)));
            return type == null ? null : (T)RunningService(type);
        }

        public static void Log(string line)
        {
            Console.Error.WriteLine(line);
        }

        public sealed class Notice
        {
            internal Notice(int id, Notification notification)
            {
                Id = id;
                Notification = notification;
            }

            public int Id { get; }
            public Notification Notification { get; }
            public string Title => Notification.Extras.GetString("android.title");
            public string Text => Notification.Extras.GetString("android.text");
        }

        // Inside the stand-in

        internal static Java.Lang.Object GetSystemService(string name)
        {
            return _systemServices.TryGetValue(name, out var service) ? service : null;
        }

        internal static ISharedPreferences Preferences(string name)
        {
            lock (Gate)
            {
                if (!_preferences.TryGetValue(name, out var preferences))
                {
                    _preferences[name] = preferences = new SharedPreferences(Path.Combine(DataDir, "shared_prefs", name + ".xml"));
                }
                return preferences;
            }
        }

        internal static void Crash(Exception e)
        {
            lock (Gate)
            {
                _crashes.Add(e);
            }
            Log("E/AndroidRuntime: FATAL EXCEPTION: main\n" + e);
        }

        internal static void Open<T>(List<T> list, T item)
        {
            lock (Gate)
            {
                list.Add(item);
            }
        }

        internal static bool Close<T>(List<T> list, T item)
        {
            lock (Gate)
            {
                return list.Remove(item);
            }
        }

        internal static void AddToast(string text)
        {
            Open(_toasts, text);
            Log("I/Toast: " + text);
        }

        internal static void PostNotification(int id, Notification notification)
        {
            var notice = new Notice(id, notification);
            lock (Gate)
            {
                _notices.RemoveAll(n => n.Id == id);
                _notices.Add(notice);
                _newNotices.Add(notice);
            }
            Log("I/Notification: " + id + " " + notice.Title + ": " + notice.Text);
        }

        internal static void CancelNotification(int id)
        {
            lock (Gate)
            {
                _notices.RemoveAll(n => n.Id == id);
            }
        }

        internal static void StartActivity(Context from, Intent intent, int requestCode)
        {
            var caller = from?.AsActivity();
            Post(() => Launch(caller, intent, requestCode));
        }

        /// <summary>
        /// Android's order: the one on top pauses, the new one is created, started and resumed, then
        /// the one below stops (and is finished when it is NoHistory). An intent without a class is
        /// another app's screen (ExternalActivity).
        /// </summary>
        private static void Launch(Activity caller, Intent intent, int requestCode)
        {
            var type = intent.ComponentType;
            Log("I/ActivityManager: START " + intent);
            // ClearTop always destroys the found instance and everything above it, then creates a
            // new one. Android instead hands the intent to the existing instance through
            // OnNewIntent when SingleTop is set as a flag or launch mode, which this stub does not
            // check.
            if (type != null && (intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                var index = _stack.FindLastIndex(a => a.GetType() == type);
                while (index >= 0 && _stack.Count > index)
                {
                    Destroy(_stack.Last());
                }
            }
            var activity = type == null ? new ExternalActivity() : (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            activity._caller = requestCode >= 0 ? caller : null;
            activity._requestCode = requestCode;
            activity._noHistory = type?.GetCustomAttribute<ActivityAttribute>()?.NoHistory == true;
            var previous = _stack.LastOrDefault();
            if (previous != null && previous._resumed)
            {
                previous._resumed = false;
                previous.OnPause();
            }
            Open(_stack, activity);
            activity.OnCreate(null);
            if (!activity.IsFinishing)
            {
                activity.OnStart();
                activity._started = true;
                if (!activity.IsFinishing)
                {
                    activity.OnResume();
                    activity._resumed = true;
                }
            }
            if (previous != null && previous._started)
            {
                previous._started = false;
                previous.OnStop();
                if (previous._noHistory)
                {
                    previous.IsFinishing = true;
                    Destroy(previous);
                }
            }
        }

        /// <summary>Finishing the top: it pauses, the one below gets the results it asked for and resumes, then it stops and is destroyed.</summary>
        internal static void FinishNow(Activity activity)
        {
            if (activity._destroyed || !_stack.Contains(activity))
            {
                return;
            }
            var wasTop = _stack.Last() == activity;
            if (activity._resumed)
            {
                activity._resumed = false;
                activity.OnPause();
            }
            Close(_stack, activity);
            var caller = activity._caller;
            if (caller != null && _stack.Contains(caller))
            {
                caller._results.Add(() => caller.OnActivityResult(activity._requestCode, activity._resultCode, activity._resultData));
            }
            var next = _stack.LastOrDefault();
            if (wasTop && next != null)
            {
                next._results.ForEach(result => result());
                next._results.Clear();
                if (!next._started)
                {
                    next.OnRestart();
                    next.OnStart();
                    next._started = true;
                }
                next.OnResume();
                next._resumed = true;
            }
            Destroy(activity);
        }

        private static void Destroy(Activity activity)
        {
            if (activity._resumed)
            {
                activity._resumed = false;
                activity.OnPause();
            }
            if (activity._started)
            {
                activity._started = false;
                activity.OnStop();
            }
            Close(_stack, activity);
            lock (Gate)
            {
                _dialogs.RemoveAll(d => d.Context?.AsActivity() == activity);
                _popups.RemoveAll(p => p.Context?.AsActivity() == activity);
            }
            activity._destroyed = true;
            activity.OnDestroy();
        }

        internal static ComponentName StartService(Intent intent)
        {
            var type = intent.ComponentType;
            // The start id counts up across all services and boots. Android keeps a separate count
            // for each service.
            Post(() => RunningService(type).OnStartCommand(intent, 0, ++_startId));
            return new ComponentName(PackageName, type.FullName);
        }

        private static Service RunningService(System.Type type)
        {
            if (!_services.TryGetValue(type, out var service))
            {
                _services[type] = service = (Service)Activator.CreateInstance(type);
                service.OnCreate();
            }
            return service;
        }

        internal static void StopService(Service service)
        {
            Post(() =>
            {
                if (_services.Remove(service.GetType()))
                {
                    service.OnDestroy();
                }
            });
        }

        private static List<T> Snapshot<T>(List<T> list)
        {
            lock (Gate)
            {
                return list.ToList();
            }
        }

        private static List<T> Take<T>(List<T> list)
        {
            lock (Gate)
            {
                var taken = list.ToList();
                list.Clear();
                return taken;
            }
        }
    }

    /// <summary>The UI thread: a queue of messages (some delayed) run one at a time, with itself as SynchronizationContext.</summary>
    internal sealed class UiLoop : SynchronizationContext
    {
        private readonly object _gate = new object();
        private readonly List<Message> _queue = new List<Message>();
        private readonly Stopwatch _clock = Stopwatch.StartNew();
        private readonly Thread _thread;
        private long _seq;
        private bool _busy, _stopped;

        public UiLoop()
        {
            _thread = new Thread(Run) { IsBackground = true, Name = "main" };
            _thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == _thread;

        public bool IsIdle
        {
            get
            {
                lock (_gate)
                {
                    return !_busy && _queue.Count == 0;
                }
            }
        }

        public void Post(Action action, long delayMillis, object token)
        {
            lock (_gate)
            {
                var message = new Message { Due = _clock.ElapsedMilliseconds + delayMillis, Seq = _seq++, Action = action, Token = token };
                var index = _queue.FindIndex(m => m.Due > message.Due);
                _queue.Insert(index < 0 ? _queue.Count : index, message);
                Monitor.PulseAll(_gate);
            }
        }

        public void Remove(object token)
        {
            lock (_gate)
            {
                _queue.RemoveAll(m => m.Token == token);
            }
        }

        public void Stop()
        {
            lock (_gate)
            {
                _stopped = true;
                _queue.Clear();
                Monitor.PulseAll(_gate);
            }
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            Post(() => d(state), 0, null);
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
            {
                d(state);
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try
                    {
                        d(state);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                }, 0, null);
                done.Wait();
            }
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        private void Run()
        {
            while (true)
            {
                Message message;
                lock (_gate)
                {
                    _busy = false;
                    while (!_stopped && (_queue.Count == 0 || _queue[0].Due > _clock.ElapsedMilliseconds))
                    {
                        Monitor.Wait(_gate, _queue.Count == 0 ? Timeout.Infinite : (int)Math.Max(1, _queue[0].Due - _clock.ElapsedMilliseconds));
                    }
                    if (_stopped)
                    {
                        return;
                    }
                    message = _queue[0];
                    _queue.RemoveAt(0);
                    _busy = true;
                }
                SetSynchronizationContext(this);
                try
                {
                    message.Action();
                }
                catch (Exception e)
                {
                    // After an exception the loop carries on with the next message, and the back
                    // stack, dialogs and queue stay as they were.
                    AndroidHost.Crash(e);
                }
            }
        }

        private class Message
        {
            public long Due, Seq;
            public Action Action;
            public object Token;
        }
    }

    /// <summary>
    /// Counts the HttpClient requests in flight, from the runtime's own System.Net.Http events: from
    /// the call to the read response, so no gap is left before the request goes out.
    /// </summary>
    internal sealed class HttpWatch : EventListener
    {
        public static int InFlight;

        protected override void OnEventSourceCreated(EventSource source)
        {
            if (source.Name == "System.Net.Http")
            {
                EnableEvents(source, EventLevel.Informational);
            }
        }

        protected override void OnEventWritten(EventWrittenEventArgs e)
        {
            if (e.EventName == "RequestStart")
            {
                Interlocked.Increment(ref InFlight);
            }
            else if (e.EventName == "RequestStop")
            {
                Interlocked.Decrement(ref InFlight);
            }
        }
    }

    /// <summary>
    /// The app's resources: ids and names from its generated Resource class (nested Id, Layout,
    /// String, ...), the values from Resources/values/*.xml, the layout and menu files. An @+id/x the
    /// Resource class lacks gets a new id.
    /// </summary>
    internal sealed class ResourceTable
    {
        private readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        private readonly Dictionary<int, string> _names = new Dictionary<int, string>();
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private int _nextId = 0x7f990000;

        public ResourceTable(Assembly app, string appDir)
        {
            var resource = app.GetTypes().First(t => t.Name == "Resource" && t.GetNestedType("Id") != null);
            Add(resource, "");
            Add(typeof(Android.Resource), "android:");
            var folder = Path.Combine(appDir, "Resources");
            foreach (var file in Directory.GetFiles(folder, "*.*", SearchOption.AllDirectories))
            {
                // Only a folder named exactly values is read as values. Qualified folders such as
                // values-v21 or layout-land are kept under their full folder name, so a lookup of
                // "layout/x" never reaches them. Android chooses among such folders by the device
                // configuration.
                var kind = Path.GetFileName(Path.GetDirectoryName(file));
                if (kind == "values")
                {
                    foreach (var element in XDocument.Load(file).Root.Elements())
                    {
                        _values[element.Name.LocalName + "/" + (string)element.Attribute("name")] = Unescape(element.Value);
                    }
                }
                else
                {
                    _files[kind + "/" + Path.GetFileNameWithoutExtension(file)] = file;
                }
            }
        }

        private void Add(System.Type resource, string prefix)
        {
            foreach (var nested in resource.GetNestedTypes())
            {
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var name = prefix + nested.Name.ToLowerInvariant() + "/" + (prefix == "" ? field.Name : field.Name.ToLowerInvariant());
                    var id = (int)field.GetValue(null);
                    _ids[name] = id;
                    _names[id] = name;
                }
            }
        }

        private static string Unescape(string value)
        {
            value = value.Trim();
            if (value.Length > 1 && value[0] == '"' && value[value.Length - 1] == '"')
            {
                value = value.Substring(1, value.Length - 2);
            }
            return value.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\\\", "\\");
        }

        /// <summary>The id of Resource.{kind}.{name} (kind "layout", "string", "id"...), 0 for none.</summary>
        public int Id(string kind, string name)
        {
            return _ids.TryGetValue(kind.ToLowerInvariant() + "/" + name, out var id) ? id : 0;
        }

        /// <summary>"@+id/x", "@id/x" or "@android:id/x" to its id.</summary>
        public int ResolveId(string value)
        {
            var framework = value.StartsWith("@android:");
            var name = (framework ? "android:id/" : "id/") + value.Substring(value.IndexOf('/') + 1);
            if (framework)
            {
                name = name.ToLowerInvariant().Replace("_", "");
            }
            if (!_ids.TryGetValue(name, out var id) && value.StartsWith("@+id/"))
            {
                _ids[name] = id = _nextId++;
                _names[id] = name;
            }
            return id;
        }

        public string Name(int id)
        {
            return _names.TryGetValue(id, out var name) ? name : null;
        }

        public string ColorName(Color color)
        {
            var hex = $"#{color.A:X2}{color.R:X2}{color.G:X2}{color.B:X2}";
            return _values.FirstOrDefault(v => v.Key.StartsWith("color/") && Color.ParseColor(v.Value).Equals(color)).Key?.Substring(6) ?? hex;
        }

        public string IdName(int id)
        {
            return _names.TryGetValue(id, out var name) && (name.StartsWith("id/") || name.StartsWith("android:id/")) ? name.Replace("id/", "") : null;
        }

        /// <summary>The text of a layout attribute: "@string/x" is looked up, anything else is literal.</summary>
        public string Text(string value)
        {
            return value != null && value.StartsWith("@string/") ? Value("string", Id("string", value.Substring(8))) : value;
        }

        /// <summary>The value of a string or color resource.</summary>
        public string Value(string kind, int id)
        {
            if (_names.TryGetValue(id, out var name) && name.StartsWith(kind + "/") && _values.TryGetValue(name, out var value))
            {
                return value;
            }
            throw new Resources.NotFoundException(kind + " resource ID #0x" + id.ToString("x") + (name != null ? " (" + name + ")" : ""));
        }

        public string File(string kind, int id)
        {
            if (_names.TryGetValue(id, out var name) && name.StartsWith(kind + "/"))
            {
                return File(name);
            }
            throw new Resources.NotFoundException(kind + " resource ID #0x" + id.ToString("x"));
        }

        /// <summary>The file of "layout/x" or "menu/x".</summary>
        public string File(string name)
        {
            return _files.TryGetValue(name, out var file) ? file : throw new Resources.NotFoundException("No resource file " + name);
        }

        public void InflateMenu(int menuRes, Menu menu)
        {
            // Only top-level item elements are read, and only their id, title and visibility.
            // Android's menu inflation also handles group and nested menu elements and attributes
            // such as the icon and the order.
            foreach (var item in XDocument.Load(File("menu", menuRes)).Root.Elements("item"))
            {
                menu.Items.Add(new Android.Views.MenuItem
                {
                    ItemId = ResolveId((string)item.Attribute(AndroidHost.AndroidNs + "id") ?? "@+id/menu_item"),
                    Title = Text((string)item.Attribute(AndroidHost.AndroidNs + "title")),
                    IsVisible = (string)item.Attribute(AndroidHost.AndroidNs + "visible") != "false"
                });
            }
        }
    }

    /// <summary>
    /// Builds views from a layout file: a simple element name is a class of Android.Widget,
    /// Android.Views or Android.Webkit, a dotted one is looked up by full name (any case) in the
    /// loaded assemblies; each view is made through its (Context, IAttributeSet) constructor.
    /// &lt;include layout="@layout/x"/&gt; inflates x in its place.
    /// </summary>
    internal static class Inflater
    {
        private static Dictionary<string, System.Type> _types;

        public static View Inflate(Context context, int layoutId)
        {
            return Create(XDocument.Load(AndroidHost.Table.File("layout", layoutId)).Root, context);
        }

        private static View Inflate(Context context, string layoutFile)
        {
            return Create(XDocument.Load(layoutFile).Root, context);
        }

        private static View Create(XElement element, Context context)
        {
            var name = element.Name.LocalName;
            // The include passes only its id to the included root. Android also applies the
            // include's layout_* attributes to that root.
            if (name == "include")
            {
                var layout = (string)element.Attribute("layout");
                var included = Inflate(context, AndroidHost.Table.File("layout/" + layout.Substring(layout.IndexOf('/') + 1)));
                var id = (string)element.Attribute(AndroidHost.AndroidNs + "id");
                if (id != null)
                {
                    included.Id = AndroidHost.Table.ResolveId(id);
                }
                return included;
            }
            var attrs = new XmlAttributeSet(element);
            View view;
            try
            {
                view = (View)Activator.CreateInstance(FindType(name), context, attrs);
            }
            catch (Exception e)
            {
                throw new InflateException("Binary XML file: Error inflating class " + name + ": " + (e.InnerException ?? e).Message);
            }
            LayoutInflater.Raise(view, attrs);
            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements())
                {
                    group.AddView(Create(child, context));
                }
            }
            return view;
        }

        private static System.Type FindType(string name)
        {
            if (!name.Contains('.'))
            {
                var android = typeof(View).Assembly;
                // A merge root arrives here as an unknown simple name and throws InflateException.
                // Android instead adds a merge's children straight into the parent.
                return android.GetType("Android.Widget." + name) ?? android.GetType("Android.Views." + name) ?? android.GetType("Android.Webkit." + name)
                    ?? throw new InflateException("Binary XML file: Error inflating class " + name);
            }
            if (_types == null || !_types.ContainsKey(name.ToLowerInvariant()))
            {
                var android = typeof(View).Assembly;
                _types = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a == android || a.GetReferencedAssemblies().Any(r => r.Name == android.GetName().Name))
                    .SelectMany(a => a.GetTypes()).Where(t => typeof(View).IsAssignableFrom(t))
                    .GroupBy(t => t.FullName.ToLowerInvariant()).ToDictionary(g => g.Key, g => g.First());
            }
            return _types.TryGetValue(name.ToLowerInvariant(), out var type) ? type : throw new InflateException("Binary XML file: Error inflating class " + name);
        }

        private sealed class XmlAttributeSet : Java.Lang.Object, IAttributeSet
        {
            private readonly List<XAttribute> _attributes;

            public XmlAttributeSet(XElement element)
            {
                _attributes = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToList();
            }

            public int AttributeCount => _attributes.Count;

            public string GetAttributeNamespace(int index)
            {
                return _attributes[index].Name.NamespaceName;
            }

            public string GetAttributeName(int index)
            {
                return _attributes[index].Name.LocalName;
            }

            public string GetAttributeValue(int index)
            {
                return _attributes[index].Value;
            }

            public string GetAttributeValue(string namespaceURI, string name)
            {
                return _attributes.FirstOrDefault(a => a.Name.LocalName == name && a.Name.NamespaceName == (namespaceURI ?? ""))?.Value;
            }
        }
    }

    /// <summary>The preferences of one name, kept as Android does in dataDir/shared_prefs/name.xml.</summary>
    internal sealed class SharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private readonly string _path;
        private readonly Dictionary<string, string> _values;

        public SharedPreferences(string path)
        {
            _path = path;
            // Only string entries are read. Android's file can also hold int, long, float, boolean
            // and set entries; this stub skips them on load, so the next save drops them.
            _values = System.IO.File.Exists(path)
                ? XDocument.Load(path).Root.Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value)
                : new Dictionary<string, string>();
        }

        public string GetString(string key, string defValue)
        {
            lock (_values)
            {
                return _values.TryGetValue(key, out var value) ? value : defValue;
            }
        }

        public ISharedPreferencesEditor Edit()
        {
            return new Editor(this);
        }

        private void Save(bool clear, Dictionary<string, string> changes)
        {
            lock (_values)
            {
                if (clear)
                {
                    _values.Clear();
                }
                foreach (var change in changes)
                {
                    if (change.Value == null)
                    {
                        _values.Remove(change.Key);
                    }
                    else
                    {
                        _values[change.Key] = change.Value;
                    }
                }
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                new XDocument(new XElement("map", _values.Select(v => new XElement("string", new XAttribute("name", v.Key), v.Value)))).Save(_path);
            }
        }

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly SharedPreferences _preferences;
            private readonly Dictionary<string, string> _changes = new Dictionary<string, string>();
            private bool _clear;

            public Editor(SharedPreferences preferences)
            {
                _preferences = preferences;
            }

            public ISharedPreferencesEditor PutString(string key, string value)
            {
                _changes[key] = value;
                return this;
            }

            public ISharedPreferencesEditor Clear()
            {
                _clear = true;
                return this;
            }

            public bool Commit()
            {
                // The editor keeps its changes and its clear flag after committing, so committing
                // it again repeats the clear and the puts. Android empties an editor's pending
                // changes once they are committed.
                _preferences.Save(_clear, _changes);
                // This returns true whenever Save does not throw. Android's commit returns false
                // when the write to disk fails.
                return true;
            }

            public void Apply()
            {
                // Apply writes the file before it returns. Android's apply updates memory at once
                // and writes to disk in the background.
                Commit();
            }
        }
    }
}
