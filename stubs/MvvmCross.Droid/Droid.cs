// Stand-in for MvvmCross 5's Android part (MvvmCross.Droid.Platform, MvvmCross.Droid.Views,
// MvvmCross.Platform.Droid, MvvmCross.Binding.Droid.Views); not the real library. The splash screen
// runs the app's Setup, the presenter turns view-model requests into intents for the activity whose
// MvxActivity<T> names the view model, and activities inflate their layouts with bindings.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Core.Navigation;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Platform.Platform;

namespace MvvmCross.Platform.Droid
{
    public interface IMvxAndroidGlobals
    {
        Context ApplicationContext { get; }
    }
}

namespace MvvmCross.Platform.Droid.Platform
{
    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }
}

namespace MvvmCross.Droid.Platform
{
    public abstract class MvxAndroidSetup : IMvxAndroidGlobals
    {
        protected MvxAndroidSetup(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        public Context ApplicationContext { get; }

        public virtual void Initialize()
        {
            Mvx.ClearAll();
            Mvx.RegisterSingleton<IMvxAndroidGlobals>(this);
            Mvx.RegisterSingleton(CreateDebugTrace());
            var presenter = new MvxAndroidViewPresenter(ApplicationContext);
            ((Application)ApplicationContext).RegisterActivityLifecycleCallbacks(presenter);
            Mvx.RegisterSingleton<IMvxAndroidCurrentTopActivity>(presenter);
            Mvx.RegisterSingleton<IMvxViewDispatcher>(presenter);
            Mvx.RegisterSingleton<IMvxNavigationService>(new MvxNavigationService());
            InitializeIoC();
            var app = CreateApp();
            Mvx.RegisterSingleton(app);
            CreateBindingBuilder().DoRegistration(new[] { app.GetType().Assembly, GetType().Assembly });
            app.Initialize();
        }

        protected virtual void InitializeIoC()
        {
        }

        protected abstract IMvxApplication CreateApp();

        protected virtual IMvxTrace CreateDebugTrace()
        {
            // This stub returns no trace object, unlike MvvmCross, whose setup returns its own
            // debug trace by default; the null is registered as the trace singleton below.
            return null;
        }

        protected virtual MvxBindingBuilder CreateBindingBuilder()
        {
            return new MvxBindingBuilder();
        }
    }

    /// <summary>
    /// Shows a view model by starting the activity that names it, closes it by finishing that
    /// activity, and keeps track of the activities alive and the one on top.
    /// </summary>
    internal class MvxAndroidViewPresenter : Java.Lang.Object, IMvxViewDispatcher, IMvxAndroidCurrentTopActivity, Application.IActivityLifecycleCallbacks
    {
        private const string RequestKey = "MvxLaunchData";
        private static readonly Dictionary<string, MvxViewModelRequest> _requests = new Dictionary<string, MvxViewModelRequest>();
        private readonly Context _applicationContext;
        private readonly List<Activity> _alive = new List<Activity>();

        public MvxAndroidViewPresenter(Context applicationContext)
        {
            _applicationContext = applicationContext;
        }

        public Activity Activity { get; private set; }

        public static MvxViewModelRequest TakeRequest(Intent intent)
        {
            var key = intent?.GetStringExtra(RequestKey);
            lock (_requests)
            {
                if (key != null && _requests.TryGetValue(key, out var request))
                {
                    _requests.Remove(key);
                    return request;
                }
            }
            return null;
        }

        public bool ShowViewModel(MvxViewModelRequest request)
        {
            var viewType = FindViewType(request.ViewModelType);
            if (viewType == null)
            {
                MvxBindingEngine.Trace("No view for " + request.ViewModelType.Name);
                return false;
            }
            var key = Guid.NewGuid().ToString();
            lock (_requests)
            {
                _requests[key] = request;
            }
            var context = Activity ?? _applicationContext;
            var intent = new Intent(context, viewType);
            intent.PutExtra(RequestKey, key);
            if (Activity == null)
            {
                intent.AddFlags(ActivityFlags.NewTask);
            }
            context.StartActivity(intent);
            return true;
        }

        public bool Close(IMvxViewModel viewModel)
        {
            Activity activity;
            lock (_alive)
            {
                activity = _alive.OfType<IMvxAndroidView>().FirstOrDefault(v => v.DataContext == viewModel) as Activity;
            }
            if (activity == null)
            {
                return false;
            }
            activity.RunOnUiThread(activity.Finish);
            return true;
        }

        private Type FindViewType(Type viewModelType)
        {
            var assemblies = new[] { Mvx.Resolve<IMvxAndroidGlobals>().GetType().Assembly };
            foreach (var type in assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.IsAbstract))
            {
                for (var b = type.BaseType; b != null; b = b.BaseType)
                {
                    if (b.IsGenericType && b.GetGenericTypeDefinition() == typeof(MvxActivity<>) && b.GetGenericArguments()[0] == viewModelType)
                    {
                        return type;
                    }
                }
            }
            return null;
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            lock (_alive)
            {
                _alive.Add(activity);
            }
            Activity = activity;
        }

        public void OnActivityStarted(Activity activity)
        {
        }

        public void OnActivityResumed(Activity activity)
        {
            Activity = activity;
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivityStopped(Activity activity)
        {
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityDestroyed(Activity activity)
        {
            lock (_alive)
            {
                _alive.Remove(activity);
                if (Activity == activity)
                {
                    Activity = _alive.LastOrDefault();
                }
            }
        }
    }
}

namespace MvvmCross.Droid.Views
{
    using MvvmCross.Droid.Platform;

    public interface IMvxAndroidView
    {
        object DataContext { get; }
    }

    /// <summary>Runs the app's Setup (the type named Setup beside it), then the app start.</summary>
    public abstract class MvxSplashScreenActivity : Activity
    {
        private readonly int _resourceId;
        private bool _started;

        protected MvxSplashScreenActivity(int resourceId)
        {
            _resourceId = resourceId;
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(_resourceId);
            var setupType = GetType().Assembly.GetTypes().First(t => t.Name == "Setup" && typeof(MvxAndroidSetup).IsAssignableFrom(t));
            ((MvxAndroidSetup)Activator.CreateInstance(setupType, ApplicationContext)).Initialize();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (!_started)
            {
                _started = true;
                Mvx.Resolve<IMvxAppStart>().Start();
            }
        }
    }

    /// <summary>
    /// An activity with a view model: the request's view model is built (Init, Start) in OnCreate,
    /// and layouts set as content are inflated with bindings to it.
    /// </summary>
    public abstract class MvxActivity<TViewModel> : Activity, IMvxAndroidView where TViewModel : class
    {
        public object DataContext { get; private set; }

        public TViewModel ViewModel => DataContext as TViewModel;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            var request = MvxAndroidViewPresenter.TakeRequest(Intent) ?? new MvxViewModelRequest(typeof(TViewModel), null);
            DataContext = MvxViewModelLoader.LoadViewModel(request);
        }

        public override void SetContentView(int layoutResId)
        {
            SetContentView(MvxBindingEngine.BindingInflate(this, layoutResId, null, DataContext));
        }
    }
}

namespace MvvmCross.Binding.Droid.Views
{
    /// <summary>
    /// A list whose rows are inflated from its MvxItemTemplate and bound to the items of ItemsSource;
    /// ItemClick runs with the tapped item.
    /// </summary>
    public class MvxListView : ListView
    {
        private readonly int _template;
        private IEnumerable _itemsSource;

        public MvxListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var template = attrs?.GetAttributeValue(MvxBindingEngine.AutoNamespace, "MvxItemTemplate");
            if (template != null)
            {
                _template = context.Resources.GetIdentifier(template.Substring(template.IndexOf('/') + 1), "layout", context.PackageName);
            }
            base.ItemClick += (s, e) =>
            {
                var item = Items.ElementAtOrDefault(e.Position);
                if (ItemClick?.CanExecute(item) == true)
                {
                    ItemClick.Execute(item);
                }
            };
        }

        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (_itemsSource is INotifyCollectionChanged oldCollection)
                {
                    oldCollection.CollectionChanged -= OnCollectionChanged;
                }
                _itemsSource = value;
                if (value is INotifyCollectionChanged collection)
                {
                    collection.CollectionChanged += OnCollectionChanged;
                }
                Adapter = new MvxAdapter(this);
            }
        }

        public new ICommand ItemClick { get; set; }

        private List<object> Items => _itemsSource?.Cast<object>().ToList() ?? new List<object>();

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            MvxBindingEngine.OnUiThread(() => ((BaseAdapter)Adapter).NotifyDataSetChanged());
        }

        private class MvxAdapter : BaseAdapter
        {
            private readonly MvxListView _list;

            public MvxAdapter(MvxListView list)
            {
                _list = list;
            }

            public override int Count => _list.Items.Count;

            public override Java.Lang.Object GetItem(int position)
            {
                // This stub always returns null, unlike the MvvmCross adapter, which returns the
                // row's item wrapped in a Java object.
                return null;
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                return MvxBindingEngine.BindingInflate(_list.Context, _list._template, parent, _list.Items[position]);
            }
        }
    }
}
