// Stand-in for the Android support libraries (Android.Support.V4, .V7, .Design) and Google Play
// services base (Android.Gms.Common) as bound by Xamarin; not the real libraries. Every permission
// is granted; Play services are available.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Support.V4.App
{
    public class NotificationCompat : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title)
            {
                _notification.Extras.PutString("android.title", title);
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notification.Extras.PutString("android.text", text);
                return this;
            }

            /// <summary>
            /// The icon is ignored in this stub, while the real builder sets it as the
            /// notification's small icon.
            /// </summary>
            public Builder SetSmallIcon(int icon)
            {
                return this;
            }

            public Builder SetLargeIcon(Bitmap icon)
            {
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                _notification.Flags = autoCancel ? _notification.Flags | NotificationFlags.AutoCancel : _notification.Flags & ~NotificationFlags.AutoCancel;
                return this;
            }

            /// <summary>
            /// Sound, show-when and priority are ignored in this stub, and the built notification
            /// keeps none of them, unlike the real builder, which sets each on the notification.
            /// </summary>
            public Builder SetSound(Android.Net.Uri sound)
            {
                return this;
            }

            public Builder SetShowWhen(bool show)
            {
                return this;
            }

            public Builder SetPriority(int pri)
            {
                return this;
            }

            public Builder SetNumber(int number)
            {
                _notification.Number = number;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _notification.ContentIntent = intent;
                return this;
            }

            public Builder SetChannelId(string channelId)
            {
                _notification.ChannelId = channelId;
                return this;
            }

            public Notification Build()
            {
                return _notification;
            }
        }
    }

    public class NotificationManagerCompat : Java.Lang.Object
    {
        private readonly Context _context;

        private NotificationManagerCompat(Context context)
        {
            _context = context;
        }

        public static NotificationManagerCompat From(Context context)
        {
            return new NotificationManagerCompat(context);
        }

        public void Notify(int id, Notification notification)
        {
            NotificationManager.FromContext(_context).Notify(id, notification);
        }
    }

    /// <summary>Every permission asked for is granted; the answer comes through OnRequestPermissionsResult.</summary>
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            AndroidHost.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(p => Permission.Granted).ToArray()));
        }

        /// <summary>
        /// Always false in this stub, while the real method returns true after the user has denied
        /// the permission without choosing not to be asked again.
        /// </summary>
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission)
        {
            return false;
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// Always Granted in this stub, whatever the permission, whereas the real method reports
        /// whether the permission has been granted to the app.
        /// </summary>
        public static Permission CheckSelfPermission(Context context, string permission)
        {
            return Permission.Granted;
        }
    }
}

namespace Android.Support.V4.View
{
    public class ViewPager : ViewGroup
    {
        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}

namespace Android.Support.V7.View
{
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper(Context @base, int themeResId) : base(@base)
        {
        }
    }
}

namespace Android.Support.V7.Widget
{
    /// <summary>
    /// The item views are its children: a layout pass posted to the UI thread after the adapter is
    /// set or changes creates the missing view holders and binds every position.
    /// </summary>
    public class RecyclerView : ViewGroup
    {
        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private Adapter _adapter;
        private bool _layoutPending;

        public RecyclerView(Context context) : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Adapter GetAdapter()
        {
            return _adapter;
        }

        public void SetAdapter(Adapter adapter)
        {
            _adapter?._views.Remove(this);
            _adapter = adapter;
            adapter?._views.Add(this);
            RemoveAllViews();
            _holders.Clear();
            RequestLayout();
        }

        /// <summary>
        /// The layout manager is ignored in this stub, which lays out items without one, while a
        /// real RecyclerView skips layout until a layout manager is attached.
        /// </summary>
        public void SetLayoutManager(LayoutManager layout)
        {
        }

        internal void RequestLayout()
        {
            if (!_layoutPending)
            {
                _layoutPending = true;
                AndroidHost.Post(Layout);
            }
        }

        private void Layout()
        {
            _layoutPending = false;
            var count = _adapter?.ItemCount ?? 0;
            for (var i = 0; i < count; i++)
            {
                if (i == _holders.Count)
                {
                    _holders.Add(_adapter.OnCreateViewHolder(this, _adapter.GetItemViewType(i)));
                    AddView(_holders[i].ItemView);
                }
                _holders[i].AdapterPosition = i;
                _adapter.OnBindViewHolder(_holders[i], i);
            }
            while (_holders.Count > count)
            {
                _holders.RemoveAt(count);
                RemoveViewAt(count);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> _views = new List<RecyclerView>();

            public abstract int ItemCount { get; }
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public virtual int GetItemViewType(int position)
            {
                return 0;
            }

            public void NotifyDataSetChanged()
            {
                _views.ForEach(v => v.RequestLayout());
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(Android.Views.View itemView)
            {
                ItemView = itemView;
            }

            public Android.Views.View ItemView { get; }
            public int AdapterPosition { get; internal set; } = -1;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public LinearLayoutManager(Context context)
        {
        }
    }
}

namespace Android.Support.Design.Widget
{
    /// <summary>Each tab is a TextView child; tapping it selects the tab. The first tab added is selected.</summary>
    public class TabLayout : HorizontalScrollView
    {
        private readonly List<Tab> _tabs = new List<Tab>();

        public TabLayout(Context context) : base(context)
        {
        }

        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int SelectedTabPosition { get; private set; } = -1;
        public int TabCount => _tabs.Count;

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public Tab NewTab()
        {
            return new Tab(this);
        }

        public Tab GetTabAt(int index)
        {
            return index >= 0 && index < _tabs.Count ? _tabs[index] : null;
        }

        public void AddTab(Tab tab)
        {
            tab.Position = _tabs.Count;
            _tabs.Add(tab);
            AddView(tab.View);
            if (_tabs.Count == 1)
            {
                tab.Select();
            }
        }

        /// <summary>
        /// Does nothing in this stub, whereas the real TabLayout moves its indicator to the given
        /// position and, when updateSelectedText is true, updates which tab text looks selected.
        /// </summary>
        public void SetScrollPosition(int position, float positionOffset, bool updateSelectedText)
        {
        }

        public sealed class Tab : Java.Lang.Object
        {
            private readonly TabLayout _parent;

            internal Tab(TabLayout parent)
            {
                _parent = parent;
                View = new TextView(parent.Context);
                View.Click += (s, e) => Select();
            }

            internal TextView View { get; }
            public int Position { get; internal set; } = -1;
            public string Text => View.Text;
            public bool IsSelected => _parent.SelectedTabPosition == Position;

            public Tab SetText(string text)
            {
                View.Text = text;
                return this;
            }

            public void Select()
            {
                if (!IsSelected)
                {
                    _parent.SelectedTabPosition = Position;
                    _parent.TabSelected?.Invoke(_parent, new TabSelectedEventArgs(this));
                }
            }
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab)
            {
                Tab = tab;
            }

            public Tab Tab { get; }
        }
    }
}

namespace Android.Gms.Common
{
    public class ConnectionResult : Java.Lang.Object
    {
        public const int Success = 0;
    }

    /// <summary>Google Play services are available on this device.</summary>
    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context)
        {
            return ConnectionResult.Success;
        }

        /// <summary>
        /// Always false in this stub, while the real method returns true for codes the user can
        /// resolve, such as Play services missing or out of date.
        /// </summary>
        public bool IsUserResolvableError(int errorCode)
        {
            return false;
        }

        /// <summary>
        /// Any code but Success gives one fixed string in this stub, whereas the real method gives
        /// the name of each known code.
        /// </summary>
        public string GetErrorString(int errorCode)
        {
            return errorCode == ConnectionResult.Success ? "SUCCESS" : "UNKNOWN_ERROR_CODE";
        }
    }
}

namespace Android.Gms.Common.Apis
{
    public abstract class GoogleApiClient : Java.Lang.Object
    {
    }
}
