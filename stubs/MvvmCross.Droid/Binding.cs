// Stand-in for MvvmCross 5's data binding (MvvmCross.Binding, MvvmCross.Binding.Parse.Binding.Lang);
// not the real library. It reads the layouts' `local:MvxBind` attributes in the forms the app's
// layouts use: "Target Path[, Converter=Name][, ConverterParameter=Value][, CommandParameter=Value]"
// joined by ';'. Text and Checked are two-way; Click/LongClick take a command (with the
// CommandParameter); other targets are set as view properties.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Platform.Platform;
using MvvmCross.Platform.UI;

namespace MvvmCross.Binding
{
    /// <summary>
    /// Registers the value converters by name: the class name less "ValueConverter" or "Converter".
    /// </summary>
    public class MvxBindingBuilder
    {
        public virtual void DoRegistration(IEnumerable<Assembly> converterAssemblies)
        {
            var converters = MvxBindingEngine.Converters;
            converters["Visibility"] = new MvxVisibilityValueConverter(false);
            converters["InvertedVisibility"] = new MvxVisibilityValueConverter(true);
            foreach (var type in converterAssemblies.SelectMany(a => a.GetTypes()))
            {
                if (typeof(IMvxValueConverter).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    var name = type.Name.EndsWith("ValueConverter") ? type.Name.Substring(0, type.Name.Length - 14)
                        : type.Name.EndsWith("Converter") ? type.Name.Substring(0, type.Name.Length - 9) : type.Name;
                    converters[name] = (IMvxValueConverter)Activator.CreateInstance(type);
                }
            }
        }
    }

    internal class MvxVisibilityValueConverter : IMvxValueConverter
    {
        private readonly bool _inverted;

        public MvxVisibilityValueConverter(bool inverted)
        {
            _inverted = inverted;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var visible = value is bool b ? b : value != null;
            return visible != _inverted ? ViewStates.Visible : ViewStates.Gone;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>One "Target Path, Converter=..." clause of an MvxBind attribute.</summary>
    public class MvxBindingDescription
    {
        public string Target;
        public string Path;
        public string Converter;
        public string ConverterParameter;
        public string CommandParameter;

        public static IEnumerable<MvxBindingDescription> Parse(string text)
        {
            foreach (var clause in text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Each clause is split on every comma before quotes are looked at, so a quoted
                // ConverterParameter that holds a comma is cut short here, unlike MvvmCross's
                // binding parser, which reads a quoted string whole.
                var parts = clause.Split(',').Select(p => p.Trim()).ToArray();
                var head = parts[0].Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (head.Length == 0)
                {
                    continue;
                }
                var description = new MvxBindingDescription { Target = head[0], Path = head.Length > 1 ? head[1].Trim() : "" };
                // Options other than Converter, ConverterParameter and CommandParameter, such as
                // Mode or FallbackValue, are dropped here, while MvvmCross honours them.
                // Parameters also stay strings with their quotes trimmed, whereas MvvmCross reads
                // unquoted numbers and true or false as typed values.
                foreach (var option in parts.Skip(1).Select(p => p.Split(new[] { '=' }, 2)))
                {
                    if (option[0].Trim() == "Converter")
                    {
                        description.Converter = option[1].Trim();
                    }
                    else if (option[0].Trim() == "ConverterParameter")
                    {
                        description.ConverterParameter = option[1].Trim().Trim('\'');
                    }
                    else if (option[0].Trim() == "CommandParameter")
                    {
                        description.CommandParameter = option[1].Trim().Trim('\'');
                    }
                }
                yield return description;
            }
        }
    }

    /// <summary>
    /// Joins views inflated from a layout to a data context, and keeps them in step.
    /// </summary>
    public static class MvxBindingEngine
    {
        public const string AutoNamespace = "http://schemas.android.com/apk/res-auto";

        public static readonly Dictionary<string, IMvxValueConverter> Converters = new Dictionary<string, IMvxValueConverter>();

        [ThreadStatic]
        private static List<KeyValuePair<View, IAttributeSet>> _inflated;

        static MvxBindingEngine()
        {
            LayoutInflater.ViewInflated += (view, attrs) => _inflated?.Add(new KeyValuePair<View, IAttributeSet>(view, attrs));
        }

        /// <summary>Inflates a layout and binds each view that has MvxBind to the data context.</summary>
        public static View BindingInflate(Context context, int layoutId, ViewGroup parent, object dataContext)
        {
            var outer = _inflated;
            var inflated = _inflated = new List<KeyValuePair<View, IAttributeSet>>();
            View view;
            try
            {
                view = LayoutInflater.From(context).Inflate(layoutId, parent, false);
            }
            finally
            {
                _inflated = outer;
            }
            foreach (var pair in inflated)
            {
                var bind = pair.Value.GetAttributeValue(AutoNamespace, "MvxBind");
                if (!string.IsNullOrEmpty(bind))
                {
                    foreach (var description in MvxBindingDescription.Parse(bind))
                    {
                        new MvxBinding(pair.Key, dataContext, description);
                    }
                }
            }
            return view;
        }

        internal static void Trace(string message)
        {
            if (Mvx.CanResolve<IMvxTrace>())
            {
                Mvx.Resolve<IMvxTrace>().Trace(MvxTraceLevel.Warning, "MvxBind", message);
            }
        }

        internal static void OnUiThread(Action action)
        {
            if (Looper.MyLooper() == Looper.MainLooper)
            {
                action();
            }
            else
            {
                new Handler(Looper.MainLooper).Post(action);
            }
        }
    }

    /// <summary>
    /// One binding: it follows the source path through INotifyPropertyChanged and sets the target;
    /// Text and Checked also write back.
    /// </summary>
    internal class MvxBinding
    {
        private readonly View _view;
        private readonly object _dataContext;
        private readonly MvxBindingDescription _description;
        private readonly string[] _steps;
        private readonly List<INotifyPropertyChanged> _listening = new List<INotifyPropertyChanged>();
        private object _current;
        private bool _updating;

        public MvxBinding(View view, object dataContext, MvxBindingDescription description)
        {
            _view = view;
            _dataContext = dataContext;
            _description = description;
            // Paths are only split on dots, so an indexed step such as Items[0] finds no property
            // and is traced, whereas MvvmCross binding paths accept indexers.
            _steps = description.Path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            switch (description.Target)
            {
                case "Click":
                    // In this stub, a Click or LongClick binding checks CanExecute only when the
                    // view is clicked and never changes the view's Enabled state. MvvmCross
                    // instead enables or disables the view from CanExecute and its
                    // CanExecuteChanged event.
                    view.Click += (s, e) => Execute(_current);
                    break;
                case "LongClick":
                    view.LongClick += (s, e) => Execute(_current);
                    break;
                case "Text":
                    if (view is EditText edit)
                    {
                        edit.TextChanged += (s, e) => WriteBack(edit.Text);
                    }
                    break;
                case "Checked":
                    ((CompoundButton)view).CheckedChange += (s, e) => WriteBack(((CompoundButton)view).Checked);
                    break;
            }
            Refresh();
        }

        private void Execute(object command)
        {
            if (command is ICommand c && c.CanExecute(_description.CommandParameter))
            {
                c.Execute(_description.CommandParameter);
            }
        }

        private void Refresh()
        {
            foreach (var source in _listening)
            {
                source.PropertyChanged -= OnSourceChanged;
            }
            _listening.Clear();
            object value = _dataContext;
            foreach (var step in _steps)
            {
                if (value == null)
                {
                    break;
                }
                if (value is INotifyPropertyChanged notify)
                {
                    notify.PropertyChanged += OnSourceChanged;
                    _listening.Add(notify);
                }
                var property = value.GetType().GetProperty(step);
                if (property == null)
                {
                    MvxBindingEngine.Trace($"{value.GetType().Name} has no property {step}");
                }
                value = property?.GetValue(value);
            }
            if (_description.Converter != null)
            {
                if (MvxBindingEngine.Converters.TryGetValue(_description.Converter, out var converter))
                {
                    value = converter.Convert(value, typeof(object), _description.ConverterParameter, CultureInfo.CurrentUICulture);
                }
                else
                {
                    MvxBindingEngine.Trace("No converter " + _description.Converter);
                }
            }
            _current = value;
            MvxBindingEngine.OnUiThread(() => SetTarget(value));
        }

        private void OnSourceChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || _steps.Contains(e.PropertyName))
            {
                Refresh();
            }
        }

        private void SetTarget(object value)
        {
            _updating = true;
            try
            {
                switch (_description.Target)
                {
                    case "Click":
                    case "LongClick":
                        break;
                    case "Text":
                        var text = value?.ToString() ?? "";
                        if (((TextView)_view).Text != text)
                        {
                            ((TextView)_view).Text = text;
                        }
                        break;
                    case "Visibility":
                    case "Visible":
                        _view.Visibility = value is ViewStates state ? state : true.Equals(value) ? ViewStates.Visible : ViewStates.Gone;
                        break;
                    case "Hidden":
                        _view.Visibility = true.Equals(value) ? ViewStates.Gone : ViewStates.Visible;
                        break;
                    case "TextColor":
                        if (value is MvxColor color)
                        {
                            ((TextView)_view).SetTextColor(new Android.Graphics.Color(color.R, color.G, color.B, color.A));
                        }
                        break;
                    default:
                        var property = _view.GetType().GetProperty(_description.Target);
                        if (property == null)
                        {
                            MvxBindingEngine.Trace($"{_view.GetType().Name} has no target {_description.Target}");
                        }
                        else if (value == null || property.PropertyType.IsInstanceOfType(value))
                        {
                            property.SetValue(_view, value);
                        }
                        else
                        {
                            property.SetValue(_view, Convert.ChangeType(value, property.PropertyType, CultureInfo.InvariantCulture));
                        }
                        break;
                }
            }
            finally
            {
                _updating = false;
            }
        }

        private void WriteBack(object value)
        {
            if (_updating || _steps.Length == 0)
            {
                return;
            }
            object owner = _dataContext;
            foreach (var step in _steps.Take(_steps.Length - 1))
            {
                owner = owner?.GetType().GetProperty(step)?.GetValue(owner);
            }
            var property = owner?.GetType().GetProperty(_steps[_steps.Length - 1]);
            if (property?.CanWrite == true && !Equals(property.GetValue(owner), value))
            {
                property.SetValue(owner, value);
            }
        }
    }
}

namespace MvvmCross.Binding.Parse.Binding.Lang
{
    /// <summary>The parser of MvxLang texts; the app only registers its own.</summary>
    public interface IMvxLanguageBindingParser
    {
    }
}
