// Stand-in for Android.Views (+ .InputMethods) and Android.Widget of Xamarin.Android; not the real
// library. Views keep their state (id, text, visibility, enabled, checked, children) and raise their
// events; Invalidate runs OnDraw on a Canvas that keeps only the colours drawn. Lists lay out every
// row (a tall screen) on the UI thread, as a layout pass would.
//
// Inflation hook (stand-in only, not Android API): LayoutInflater.ViewInflated is raised on the UI
// thread for every view the inflater creates from a layout file, right after its (Context,
// IAttributeSet) constructor and before its children are added; the IAttributeSet keeps every
// attribute of the element (namespace, name, value), e.g. local:MvxBind in
// "http://schemas.android.com/apk/res-auto". Subscribe once; it is static.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Database;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum SoftInput
    {
        AdjustPan = 32
    }

    public interface IViewParent : IJavaObject
    {
    }

    public class View : Java.Lang.Object
    {
        internal const string AndroidNs = "http://schemas.android.com/apk/res/android";
        private IOnClickListener _clickListener;
        private View _focused;
        internal bool _windowRoot;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
            if (attrs == null)
            {
                return;
            }
            var id = Attr(attrs, "id");
            if (id != null)
            {
                Id = AndroidHost.Table.ResolveId(id);
            }
            var visibility = Attr(attrs, "visibility");
            if (visibility != null)
            {
                Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            }
            Enabled = Attr(attrs, "enabled") != "false";
            ContentDescription = AttrText(attrs, "contentDescription");
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs)
        {
        }

        public Context Context { get; }
        public Resources Resources => Context.Resources;
        public int Id { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public string ContentDescription { get; set; }
        public IViewParent Parent { get; internal set; }
        public IBinder WindowToken => Binder.Token;
        /// <summary>
        /// Always a new empty list in this stub, while a real view returns itself when it is
        /// focusable or clickable, and a view group adds its descendants.
        /// </summary>
        public IList<View> Touchables => new List<View>();
        public bool IsFocused => Root._focused == this;

        /// <summary>Visible, and so are its parents up to a window (activity or dialog).</summary>
        public bool IsShown => Visibility == ViewStates.Visible && (_windowRoot || Parent is View parent && parent.IsShown);

        internal View Root => Parent is View parent ? parent.Root : this;

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        internal static string Attr(IAttributeSet attrs, string name)
        {
            return attrs?.GetAttributeValue(AndroidNs, name);
        }

        /// <summary>A text attribute: "@string/x" or a literal.</summary>
        internal static string AttrText(IAttributeSet attrs, string name)
        {
            return attrs == null ? null : AndroidHost.Table.Text(Attr(attrs, name));
        }

        public void SetOnClickListener(IOnClickListener l)
        {
            _clickListener = l;
        }

        public virtual bool PerformClick()
        {
            _clickListener?.OnClick(this);
            Click?.Invoke(this, EventArgs.Empty);
            return _clickListener != null || Click != null;
        }

        public virtual bool PerformLongClick()
        {
            var args = new LongClickEventArgs(true);
            LongClick?.Invoke(this, args);
            return LongClick != null && args.Handled;
        }

        /// <summary>
        /// Returns true in this stub even for a view that is hidden, disabled or not focusable,
        /// whereas the real method returns false when the view cannot take focus.
        /// </summary>
        public bool RequestFocus()
        {
            var root = Root;
            var old = root._focused;
            if (old != this)
            {
                root._focused = this;
                old?.FocusChange?.Invoke(old, new FocusChangeEventArgs(false));
                FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            }
            return true;
        }

        public View FindViewById(int id)
        {
            return Find(id);
        }

        public T FindViewById<T>(int id) where T : View
        {
            return (T)Find(id);
        }

        internal virtual View Find(int id)
        {
            return Id == id ? this : null;
        }

        /// <summary>
        /// Padding is not stored in this stub, while a real view keeps it and uses it for layout
        /// and drawing.
        /// </summary>
        public void SetPadding(int left, int top, int right, int bottom)
        {
        }

        internal Canvas _canvas;

        /// <summary>Draws the view again at once: OnDraw on a fresh Canvas, kept for AndroidHost.Drawn.</summary>
        public void Invalidate()
        {
            _canvas = new Canvas();
            OnDraw(_canvas);
        }

        protected virtual void OnDraw(Canvas canvas)
        {
        }

        /// <summary>
        /// The colour is ignored in this stub, and Invalidate draws nothing for it, unlike a real
        /// view, which draws it as its background.
        /// </summary>
        public void SetBackgroundColor(Color color)
        {
        }

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus)
            {
                HasFocus = hasFocus;
            }

            public bool HasFocus { get; }
        }
    }

    public abstract class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context) : base(context)
        {
        }

        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index)
        {
            return index >= 0 && index < _children.Count ? _children[index] : null;
        }

        public void AddView(View child)
        {
            AddView(child, -1);
        }

        /// <summary>
        /// Unlike Android, which throws an IllegalStateException when the child already has a
        /// parent, this stub does not check for one: the child gets a new Parent while any old
        /// parent keeps it in its list.
        /// </summary>
        public void AddView(View child, int index)
        {
            _children.Insert(index < 0 ? _children.Count : index, child);
            child.Parent = this;
        }

        /// <summary>
        /// The layout parameters are dropped in this stub, while a real view group sets them on the
        /// child.
        /// </summary>
        public void AddView(View child, LayoutParams @params)
        {
            AddView(child, -1);
        }

        public void RemoveViewAt(int index)
        {
            _children[index].Parent = null;
            _children.RemoveAt(index);
        }

        public void RemoveView(View view)
        {
            if (_children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public void RemoveAllViews()
        {
            while (_children.Count > 0)
            {
                RemoveViewAt(_children.Count - 1);
            }
        }

        internal override View Find(int id)
        {
            return Id == id ? this : _children.Select(c => c.Find(id)).FirstOrDefault(v => v != null);
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        private readonly Context _context;

        private LayoutInflater(Context context)
        {
            _context = context;
        }

        /// <summary>Stand-in hook (see the top of this file).</summary>
        public static event Action<View, IAttributeSet> ViewInflated;

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Inflater.Inflate(_context, resource);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        internal static void Raise(View view, IAttributeSet attrs)
        {
            ViewInflated?.Invoke(view, attrs);
        }
    }

    public class InflateException : Java.Lang.RuntimeException
    {
        public InflateException(string message) : base(message)
        {
        }
    }

    /// <summary>DecorView is the root of the window; the content (android:id/content) is its child.</summary>
    public class Window : Java.Lang.Object
    {
        internal Window(Context context)
        {
            DecorView = new Android.Widget.FrameLayout(context) { _windowRoot = true };
            Content = new Android.Widget.FrameLayout(context) { Id = Android.Resource.Id.Content };
            ((ViewGroup)DecorView).AddView(Content);
        }

        public View DecorView { get; }
        internal Android.Widget.FrameLayout Content { get; }
        public IWindowManager WindowManager { get; } = new WindowManagerImpl();

        /// <summary>
        /// Ignored in this stub, whereas a real window sets the drawable as its background.
        /// </summary>
        public void SetBackgroundDrawable(Drawable drawable)
        {
        }

        private class WindowManagerImpl : Java.Lang.Object, IWindowManager
        {
            public Display DefaultDisplay { get; } = new Display();
        }
    }

    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    public class Display : Java.Lang.Object
    {
        internal Display()
        {
        }

        public void GetSize(Point outSize)
        {
            outSize.X = AndroidHost.ScreenWidth;
            outSize.Y = AndroidHost.ScreenHeight;
        }
    }

    public interface IMenu : IJavaObject
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        bool IsVisible { get; }
        IMenuItem SetVisible(bool visible);
    }

    internal class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public int Size()
        {
            return Items.Count;
        }

        public IMenuItem GetItem(int index)
        {
            return Items[index];
        }

        public IMenuItem FindItem(int id)
        {
            return Items.FirstOrDefault(i => i.ItemId == id);
        }
    }

    internal class MenuItem : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; set; }
        public string Title { get; set; }
        public Java.Lang.ICharSequence TitleFormatted => new CharSequence(Title);
        public bool IsVisible { get; set; } = true;

        public IMenuItem SetVisible(bool visible)
        {
            IsVisible = visible;
            return this;
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1
    }

    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2
    }

    public enum ImeAction
    {
        None = 1,
        Go = 2,
        Next = 5,
        Done = 6
    }

    /// <summary>There is no soft keyboard: showing and hiding it does nothing.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        internal InputMethodManager()
        {
        }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            return true;
        }

        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            return true;
        }
    }
}

namespace Android.Widget
{
    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public enum LayoutRules
    {
        CenterVertical = 15
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            /// <summary>
            /// Ignored in this stub, while the real LayoutParams store the rule for RelativeLayout
            /// to use in layout.
            /// </summary>
            public void AddRule(LayoutRules verb)
            {
            }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Toolbar : ViewGroup
    {
        public Toolbar(Context context) : base(context)
        {
        }

        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Title = AttrText(attrs, "title");
        }

        public string Title { get; set; }
    }

    public class TextView : View
    {
        private string _text = "";

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _text = AttrText(attrs, "text") ?? "";
            Hint = AttrText(attrs, "hint");
        }

        /// <summary>Setting a different text raises TextChanged, then AfterTextChanged.</summary>
        public string Text
        {
            get => _text;
            set
            {
                value = value ?? "";
                // A real TextView raises its text-change callbacks on every setText, even when the
                // text is the same. This stub raises nothing for equal text, and it has no event
                // for before the change.
                if (value != _text)
                {
                    var before = _text.Length;
                    _text = value;
                    TextChanged?.Invoke(this, new TextChangedEventArgs(value, 0, before, value.Length));
                    AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
                }
            }
        }

        public Java.Lang.ICharSequence TextFormatted
        {
            get => new CharSequence(_text);
            set => Text = value?.ToString();
        }

        public string Hint { get; set; }
        public IMovementMethod MovementMethod { get; set; }
        public float TextSize { get; set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;

        /// <summary>
        /// Typeface and text colour are ignored in this stub, whereas a real TextView applies them
        /// to the text it draws.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
        }

        public void SetTextColor(Color color)
        {
        }

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId)
            {
                Handled = handled;
                ActionId = actionId;
            }

            public ImeAction ActionId { get; }
            public bool Handled { get; set; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    /// <summary>A click toggles Checked (raising CheckedChange), then raises Click.</summary>
    public class CompoundButton : Button
    {
        private bool _checked;

        public CompoundButton(Context context) : base(context)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _checked = Attr(attrs, "checked") == "true";
        }

        public bool Checked
        {
            get => _checked;
            set
            {
                if (value != _checked)
                {
                    _checked = value;
                    CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                }
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public override bool PerformClick()
        {
            Checked = !Checked;
            return base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context)
        {
        }

        public Switch(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Drawable TrackDrawable { get; set; }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Drawable Drawable { get; private set; }

        public void SetImageResource(int resId)
        {
            Drawable = new Drawable { ResourceId = resId };
        }

        public void SetImageDrawable(Drawable drawable)
        {
            Drawable = drawable;
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs)
        {
        }
    }

    public interface IListAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        private readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged()
        {
            foreach (var observer in _observers.ToArray())
            {
                observer.OnChanged();
            }
        }

        public void RegisterDataSetObserver(DataSetObserver observer)
        {
            _observers.Add(observer);
        }

        public void UnregisterDataSetObserver(DataSetObserver observer)
        {
            _observers.Remove(observer);
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context)
        {
        }

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        public bool PerformItemClick(View view, int position, long id)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id));
            return ItemClick != null;
        }

        public IOnItemLongClickListener OnItemLongClickListener { get; set; }

        internal bool PerformItemLongClick(View view, int position, long id)
        {
            if (OnItemLongClickListener != null)
            {
                return OnItemLongClickListener.OnItemLongClick(this, view, position, id);
            }
            var args = new ItemLongClickEventArgs(true, this, view, position, id);
            ItemLongClick?.Invoke(this, args);
            return ItemLongClick != null && args.Handled;
        }

        public interface IOnItemLongClickListener : IJavaObject
        {
            bool OnItemLongClick(AdapterView parent, View view, int position, long id);
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }
    }

    /// <summary>
    /// The rows are its children: a layout pass posted to the UI thread after the adapter is set or
    /// changes gets every row through GetView (reusing the old row as convertView), then raises Scroll.
    /// </summary>
    public abstract class AbsListView : AdapterView
    {
        private IListAdapter _adapter;
        private readonly Observer _observer;
        private bool _layoutPending;

        protected AbsListView(Context context) : base(context)
        {
            _observer = new Observer(this);
        }

        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _observer = new Observer(this);
        }

        public virtual IListAdapter Adapter
        {
            get => _adapter;
            set
            {
                _adapter?.UnregisterDataSetObserver(_observer);
                _adapter = value;
                _adapter?.RegisterDataSetObserver(_observer);
                RequestLayout();
            }
        }

        /// <summary>
        /// Every row is laid out as a child in this stub, so the first visible position is always 0
        /// and the last is the last row. A real list lays out only the rows that fit on screen.
        /// </summary>
        public int FirstVisiblePosition => 0;
        public int LastVisiblePosition => ChildCount - 1;

        public event EventHandler<ScrollEventArgs> Scroll;

        private void RequestLayout()
        {
            if (!_layoutPending)
            {
                _layoutPending = true;
                AndroidHost.Post(Layout);
            }
        }

        /// <summary>
        /// GetView is called for every position in this stub, not only for the rows on screen as in
        /// Android. Scroll is then raised with all rows counted as visible.
        /// </summary>
        private void Layout()
        {
            _layoutPending = false;
            var count = _adapter?.Count ?? 0;
            for (var i = 0; i < count; i++)
            {
                var old = GetChildAt(i);
                var row = _adapter.GetView(i, old, this);
                if (row != old)
                {
                    if (old != null)
                    {
                        RemoveViewAt(i);
                    }
                    AddView(row, i);
                }
            }
            while (ChildCount > count)
            {
                RemoveViewAt(ChildCount - 1);
            }
            Scroll?.Invoke(this, new ScrollEventArgs(this, 0, count, count));
        }

        private class Observer : DataSetObserver
        {
            private readonly AbsListView _list;

            public Observer(AbsListView list)
            {
                _list = list;
            }

            public override void OnChanged()
            {
                _list.RequestLayout();
            }
        }

        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
            {
                View = view;
                FirstVisibleItem = firstVisibleItem;
                VisibleItemCount = visibleItemCount;
                TotalItemCount = totalItemCount;
            }

            public AbsListView View { get; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context)
        {
        }

        public ListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class TabWidget : LinearLayout
    {
        public TabWidget(Context context) : base(context)
        {
        }

        public TabWidget(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int TabCount => ChildCount;

        public View GetChildTabViewAt(int index)
        {
            return GetChildAt(index);
        }
    }

    /// <summary>
    /// Needs a TabWidget android:id/tabs and a FrameLayout android:id/tabcontent (found by Setup).
    /// Each tab's indicator is a view in the TabWidget holding a TextView android:id/title; tapping
    /// it selects the tab, whose content view is then the only one shown.
    /// </summary>
    public class TabHost : FrameLayout
    {
        private readonly List<TabSpec> _specs = new List<TabSpec>();
        private TabWidget _widget;
        private FrameLayout _content;
        private IOnTabChangeListener _listener;
        private int _current = -1;

        public TabHost(Context context) : base(context)
        {
        }

        public TabHost(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TabWidget TabWidget => _widget;
        public string CurrentTabTag => _current >= 0 ? _specs[_current].Tag : null;

        public int CurrentTab
        {
            get => _current;
            set => SetCurrentTab(value);
        }

        public void Setup()
        {
            _widget = FindViewById<TabWidget>(Android.Resource.Id.Tabs)
                ?? throw new Java.Lang.RuntimeException("Your TabHost must have a TabWidget whose id attribute is 'android.R.id.tabs'");
            _content = FindViewById<FrameLayout>(Android.Resource.Id.Tabcontent)
                ?? throw new Java.Lang.RuntimeException("Your TabHost must have a FrameLayout whose id attribute is 'android.R.id.tabcontent'");
        }

        public TabSpec NewTabSpec(string tag)
        {
            return new TabSpec(tag);
        }

        public void AddTab(TabSpec tabSpec)
        {
            var index = _specs.Count;
            var indicator = new LinearLayout(Context);
            indicator.AddView(new TextView(Context) { Id = Android.Resource.Id.Title, Text = tabSpec.Label });
            indicator.Click += (s, e) => SetCurrentTab(index);
            _widget.AddView(indicator);
            tabSpec.Content = _content.FindViewById(tabSpec.ContentId)
                ?? throw new Java.Lang.RuntimeException("Could not create tab content because could not find view with id " + tabSpec.ContentId);
            tabSpec.Content.Visibility = ViewStates.Gone;
            _specs.Add(tabSpec);
            if (_current == -1)
            {
                SetCurrentTab(0);
            }
        }

        public void SetCurrentTab(int index)
        {
            if (index < 0 || index >= _specs.Count || index == _current)
            {
                return;
            }
            if (_current >= 0)
            {
                _specs[_current].Content.Visibility = ViewStates.Gone;
            }
            _current = index;
            _specs[index].Content.Visibility = ViewStates.Visible;
            _listener?.OnTabChanged(CurrentTabTag);
        }

        public void SetCurrentTabByTag(string tag)
        {
            SetCurrentTab(_specs.FindIndex(s => s.Tag == tag));
        }

        public void SetOnTabChangedListener(IOnTabChangeListener l)
        {
            _listener = l;
        }

        public class TabSpec : Java.Lang.Object
        {
            internal TabSpec(string tag)
            {
                Tag = tag;
            }

            public string Tag { get; }
            internal string Label { get; private set; }
            internal int ContentId { get; private set; }
            internal View Content { get; set; }

            public TabSpec SetIndicator(string label)
            {
                Label = label;
                return this;
            }

            public TabSpec SetContent(int viewId)
            {
                ContentId = viewId;
                return this;
            }
        }

        public interface IOnTabChangeListener : IJavaObject
        {
            void OnTabChanged(string tabId);
        }
    }

    /// <summary>Show adds it to AndroidHost.PopupMenus; an item click raises MenuItemClick, then dismisses it.</summary>
    public class PopupMenu : Java.Lang.Object
    {
        public PopupMenu(Context context, View anchor)
        {
            Context = context;
            Anchor = anchor;
        }

        internal Context Context { get; }
        internal View Anchor { get; }
        public IMenu Menu { get; } = new Menu();

        public event EventHandler<MenuItemClickEventArgs> MenuItemClick;
        public event EventHandler<DismissEventArgs> DismissEvent;

        public void Inflate(int menuRes)
        {
            AndroidHost.Table.InflateMenu(menuRes, (Menu)Menu);
        }

        public void Show()
        {
            AndroidHost.Open(AndroidHost._popups, this);
        }

        public void Dismiss()
        {
            if (AndroidHost.Close(AndroidHost._popups, this))
            {
                DismissEvent?.Invoke(this, new DismissEventArgs(this));
            }
        }

        internal void Click(IMenuItem item)
        {
            MenuItemClick?.Invoke(this, new MenuItemClickEventArgs(true, item));
            Dismiss();
        }

        public class MenuItemClickEventArgs : EventArgs
        {
            public MenuItemClickEventArgs(bool handled, IMenuItem item)
            {
                Handled = handled;
                Item = item;
            }

            public bool Handled { get; set; }
            public IMenuItem Item { get; }
        }

        public class DismissEventArgs : EventArgs
        {
            public DismissEventArgs(PopupMenu menu)
            {
                Menu = menu;
            }

            public PopupMenu Menu { get; }
        }
    }

    public class Toast : Java.Lang.Object
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        /// <summary>
        /// The duration is ignored in this stub.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        /// <summary>
        /// Nothing is shown on screen in this stub: the text is handed to AndroidHost.AddToast,
        /// while a real toast appears for a short or long time.
        /// </summary>
        public void Show()
        {
            AndroidHost.AddToast(_text);
        }
    }
}
