// The host's part: plays the phone. It starts the app as Android does, carries out one command a
// line on the screen (tap, type, rows, dialogs, back, and the phone's own events) and describes the
// screen between commands: the top activity, its visible views, list rows, an open dialog or popup
// menu, and the toasts and notifications since the last description.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Views;
using Android.Widget;

namespace AlreRia.Phone
{
    /// <summary>
    /// Drives the app only through AndroidHost and SdkHost: Execute turns one command line into a
    /// tap, a typed text or a phone event, and Describe reads the screen back as text.
    /// </summary>
    public static class Phone
    {
        /// <summary>
        /// The limit handed to AndroidHost.WaitIdle after boot and after each command that
        /// completes; a command that throws returns before that wait.
        /// </summary>
        public const int SettleMs = 30000;

        /// <summary>Starts the app with its data folder and waits for the first screen.</summary>
        public static void Boot(string dataDir)
        {
            // The app is found through the assembly that holds AlreRia.Droid.Setup, alongside the
            // program's base directory and the data folder.
            AndroidHost.Boot(typeof(AlreRia.Droid.Setup).Assembly, AppContext.BaseDirectory, dataDir);
            AndroidHost.WaitIdle(SettleMs);
        }

        /// <summary>Carries out one command line and waits until the app is idle again.</summary>
        public static void Execute(string line)
        {
            // Runs of spaces count as one separator, so "tap   ok" gives ["tap", "ok"]; a blank
            // line gives no parts and returns without waiting for idle.
            var parts = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return;
            }
            // The trimmed line after the command word, with its inner spaces kept: for `type name
            // "my home"` rest is `name "my home"`. A command that needs an argument and has none
            // throws IndexOutOfRangeException, which Program reports.
            var rest = parts.Length > 1 ? line.Trim().Substring(parts[0].Length).Trim() : "";
            switch (parts[0])
            {
                // A first word that names no view id (IdOf gives 0) is taken as shown text, and
                // the whole rest is matched, so "tap Home network" looks for that text; this case
                // must stay ahead of the plain "tap".
                case "tap" when AndroidHost.IdOf(parts[1]) == 0:
                    TapText(rest);
                    break;
                case "tap":
                    AndroidHost.Tap(Find(parts[1]));
                    break;
                // With one argument, longtap acts on a view; with a list and a position it falls
                // through to the row case further down, so this guarded case must come first.
                case "longtap" when parts.Length == 2:
                    AndroidHost.LongTap(Find(parts[1]));
                    break;
                case "type":
                    // The text after the id, with inner spaces kept: `type pass "a b "` gives `"a
                    // b "`, and the quotes are stripped below to `a b `; quotes only matter for
                    // leading or trailing spaces, and a lone `"` stays as typed because of the
                    // length check.
                    var typed = parts.Length > 2 ? rest.Substring(parts[1].Length).Trim() : "";
                    var field = Find(parts[1]);
                    // An id that names a container types into its first child; if that child is no
                    // TextView, the cast throws InvalidCastException, which Program reports.
                    AndroidHost.Type((TextView)(field is ViewGroup box ? box.GetChildAt(0) : field), typed.Length > 1 && typed.StartsWith("\"") && typed.EndsWith("\"") ? typed.Substring(1, typed.Length - 2) : typed);
                    break;
                // An AdapterView goes through TapRow with the position; any other container has
                // its Nth child fetched on the UI thread and tapped. N matches the [N] that
                // Describe prints.
                case "item" when Find(parts[1]) is AdapterView rows:
                    AndroidHost.TapRow(rows, int.Parse(parts[2]));
                    break;
                case "item":
                    AndroidHost.Tap(AndroidHost.Run(() => Row((ViewGroup)Find(parts[1]), int.Parse(parts[2]))));
                    break;
                case "longtap":
                    AndroidHost.LongTapRow((AdapterView)Find(parts[1]), int.Parse(parts[2]));
                    break;
                case "tapin":
                    AndroidHost.Tap(AndroidHost.Run(() => Row((ViewGroup)Find(parts[1]), int.Parse(parts[2])).FindViewById(IdOf(parts[3]))));
                    break;
                case "dialog":
                    PressInDialog(rest);
                    break;
                case "back":
                    AndroidHost.Back();
                    break;
                case "wait":
                    // With no number the wait is one second; the invariant culture makes "0.5"
                    // parse the same on every machine.
                    Thread.Sleep(TimeSpan.FromSeconds(parts.Length > 1 ? double.Parse(parts[1], CultureInfo.InvariantCulture) : 1));
                    break;
                case "push":
                    // Each KEY=VALUE is split at its first '=', so "url=a=b" gives url → "a=b",
                    // and a word with no '=' maps to an empty value. A repeated key makes
                    // ToDictionary throw ArgumentException.
                    SdkHost.DeliverPush(parts.Skip(1).Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : ""));
                    break;
                case "notification":
                    // N is an index into AndroidHost.Notifications, the same index that Describe
                    // prints as [notification N].
                    AndroidHost.TapNotification(AndroidHost.Notifications[int.Parse(parts[1])]);
                    break;
                case "scan":
                    SdkHost.AnswerScan(rest);
                    break;
                case "pick":
                    AndroidHost.Pick(rest);
                    break;
                // The order of the cases decides the outcome: no argument cancels, an argument
                // without '@' fails with that text as the error, and anything with '@' answers as
                // that account.
                case "facebook" when rest == "":
                    SdkHost.CancelFacebook();
                    break;
                case "facebook" when !rest.Contains("@"):
                    SdkHost.FailFacebook(rest);
                    break;
                case "facebook":
                    SdkHost.AnswerFacebook(rest);
                    break;
                case "wifi":
                    // No SSID passes null; the frequency is 2437 when no second argument is given.
                    AndroidHost.SetWifi(parts.Length > 1 ? parts[1] : null, parts.Length > 2 ? int.Parse(parts[2]) : 2437);
                    break;
                default:
                    throw new ArgumentException("Unknown command: " + parts[0]);
            }
            AndroidHost.WaitIdle(SettleMs);
        }

        /// <summary>The screen as text.</summary>
        public static string Describe()
        {
            var text = new StringBuilder();
            // The activity, its dialogs and its menus are read inside one UI-thread call; toasts,
            // notifications and crashes are read afterwards.
            AndroidHost.Run(() =>
            {
                var top = AndroidHost.TopActivity;
                // Gives "== TypeName" and, only when the title is non-empty, the title in quotes;
                // "(no screen)" stands in when no activity is on top.
                text.AppendLine("== " + (top?.GetType().Name ?? "(no screen)") + (top?.Title is string title && title.Length > 0 ? " \"" + title + "\"" : ""));
                if (AndroidHost.ExternalIntent != null)
                {
                    text.AppendLine("[other app] " + AndroidHost.ExternalIntent.Action);
                }
                if (top != null)
                {
                    DescribeTree(top.Window.DecorView, "  ", text);
                }
                // Dialogs are printed in AndroidHost.Dialogs order, after the activity's own tree.
                foreach (var dialog in AndroidHost.Dialogs)
                {
                    text.AppendLine("[dialog]");
                    DescribeTree(dialog.Window.DecorView, "  ", text);
                }
                foreach (var menu in AndroidHost.PopupMenus)
                {
                    text.AppendLine("[menu]");
                    for (var i = 0; i < menu.Menu.Size(); i++)
                    {
                        var item = menu.Menu.GetItem(i);
                        if (item.IsVisible)
                        {
                            text.AppendLine($"  {AndroidHost.IdName(item.ItemId)} \"{item.TitleFormatted}\"");
                        }
                    }
                }
            });
            foreach (var toast in AndroidHost.TakeToasts())
            {
                text.AppendLine("[toast] " + toast);
            }
            // The list is copied before TakeNotifications, so each printed index is the one
            // "notification N" uses; a notice that is not in the list gets -1 from IndexOf.
            var notices = AndroidHost.Notifications.ToList();
            foreach (var notice in AndroidHost.TakeNotifications())
            {
                text.AppendLine($"[notification {notices.IndexOf(notice)}] {notice.Title}: {notice.Text}");
            }
            // Crashes are read, not taken, unlike toasts and notifications.
            foreach (var crash in AndroidHost.Crashes)
            {
                text.AppendLine("[crash] " + crash.GetType().Name + ": " + crash.Message);
            }
            return text.ToString();
        }

        /// <summary>
        /// A view that is not shown is skipped together with its subtree. A view that prints a line
        /// indents its children two more spaces, while a plain container passes its indent on
        /// unchanged, so layout-only nesting adds no depth.
        /// </summary>
        private static void DescribeTree(View view, string indent, StringBuilder text)
        {
            if (!view.IsShown)
            {
                return;
            }
            var line = Describe(view);
            if (line != null)
            {
                text.AppendLine(indent + line);
            }
            // This check has to come before the ViewGroup check, because an AdapterView is also a
            // ViewGroup. Each child becomes one numbered row, flattened by Collect and joined with
            // " | ".
            if (view is AdapterView list)
            {
                for (var i = 0; i < list.ChildCount; i++)
                {
                    var row = new List<string>();
                    Collect(list.GetChildAt(i), row);
                    text.AppendLine($"{indent}  [{i}] {string.Join(" | ", row)}");
                }
            }
            else if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    DescribeTree(group.GetChildAt(i), line != null ? indent + "  " : indent, text);
                }
            }
        }

        /// <summary>"id Type "text"" for a view with an id or a text; null for a plain container.</summary>
        private static string Describe(View view)
        {
            var id = view.Id > 0 ? AndroidHost.IdName(view.Id) : null;
            var text = (view as TextView)?.Text;
            // Gives null only when the view has no text and either has no id or has a framework
            // ("android:") id on a non-TextView. For example, the FrameLayout android:id/custom
            // gives null, while an empty TextView android:id/message still prints.
            if ((id == null || id.StartsWith("android:") && !(view is TextView)) && string.IsNullOrEmpty(text))
            {
                return null;
            }
            var line = new StringBuilder((id ?? "-") + " " + view.GetType().Name);
            if (view is TextView textView)
            {
                line.Append(" \"" + textView.Text + "\"");
                // A hint is printed only while the text is empty.
                if (string.IsNullOrEmpty(textView.Text) && !string.IsNullOrEmpty(textView.Hint))
                {
                    line.Append(" hint \"" + textView.Hint + "\"");
                }
            }
            if (view is CompoundButton button)
            {
                line.Append(button.Checked ? " [on]" : " [off]");
            }
            if (view is Android.Webkit.WebView web && web.Url != null)
            {
                line.Append(" url \"" + web.Url + "\"");
            }
            if (AndroidHost.Drawn(view) is var drawn && drawn.Count > 0)
            {
                line.Append(" drawn: " + string.Join(" ", drawn));
            }
            if (view is ImageView image && AndroidHost.ImageName(image) is string src)
            {
                line.Append(" " + src);
            }
            if (!string.IsNullOrEmpty(view.ContentDescription))
            {
                line.Append(" desc \"" + view.ContentDescription + "\"");
            }
            if (!view.Enabled)
            {
                line.Append(" (disabled)");
            }
            return line.ToString();
        }

        /// <summary>
        /// Works like DescribeTree but adds every line to one row without indentation; a list
        /// nested inside a row is walked as a plain ViewGroup.
        /// </summary>
        private static void Collect(View view, List<string> row)
        {
            if (!view.IsShown)
            {
                return;
            }
            var line = Describe(view);
            if (line != null)
            {
                row.Add(line);
            }
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    Collect(group.GetChildAt(i), row);
                }
            }
        }

        /// <summary>
        /// An id of 0 means the name is not known, and that becomes an ArgumentException.
        /// </summary>
        private static int IdOf(string name)
        {
            var id = AndroidHost.IdOf(name);
            return id != 0 ? id : throw new ArgumentException("No view id " + name);
        }

        private static View Find(string name)
        {
            // Called only for its check, so that an unknown name is reported as "No view id"
            // rather than as absent from the screen.
            IdOf(name);
            return Lookup(name) ?? throw new ArgumentException("No view " + name + " on the screen");
        }

        /// <summary>The view with this id: in the open dialog first, then on the top screen; null for none.</summary>
        public static View Lookup(string name)
        {
            var id = AndroidHost.IdOf(name);
            // Runs on the UI thread. Dialogs are searched from the last in AndroidHost.Dialogs
            // backwards, then the top activity, and the method gives null rather than throwing.
            return AndroidHost.Run(() => AndroidHost.Dialogs.Reverse().Select(d => d.FindViewById(id)).FirstOrDefault(v => v != null)
                ?? AndroidHost.TopActivity?.FindViewById(id));
        }

        private static View Row(ViewGroup list, int position)
        {
            // A null child, such as a position past the last row, becomes an ArgumentException.
            return list.GetChildAt(position) ?? throw new ArgumentException("No row " + position);
        }

        /// <summary>
        /// A tap on the shown text (a tab's title...): the view that takes the click, the text's own
        /// or its nearest container's, as a finger's tap would.
        /// </summary>
        private static void TapText(string text)
        {
            // Searches the dialogs from last to first, then the top activity, for the first shown
            // TextView in tree order whose text equals the given text, ignoring case.
            var view = AndroidHost.Run(() => AndroidHost.Dialogs.Reverse().Select(d => d.Window.DecorView).Append(AndroidHost.TopActivity?.Window.DecorView)
                .Select(root => root == null ? null : FindInTree(root, v => v.IsShown && string.Equals((v as TextView)?.Text, text, StringComparison.OrdinalIgnoreCase)))
                .FirstOrDefault(v => v != null)) ?? throw new ArgumentException("No view " + text + " on the screen");
            AndroidHost.Post(() =>
            {
                // Starts from the text and climbs toward the root until a view's PerformClick
                // returns true. A tab title with no handler of its own therefore clicks its parent
                // tab; if nothing handles the click, the loop ends at the root.
                for (var v = view; v != null && !v.PerformClick(); v = v.Parent as View)
                {
                }
            });
        }

        /// <summary>A popup menu's item, or a dialog's button, by id name or by its text.</summary>
        private static void PressInDialog(string name)
        {
            // An open popup menu wins over any dialog; the last one is used, and its item is
            // matched by id name or by title, ignoring case.
            var menu = AndroidHost.PopupMenus.LastOrDefault();
            if (menu != null)
            {
                var item = AndroidHost.Run(() => Enumerable.Range(0, menu.Menu.Size()).Select(i => menu.Menu.GetItem(i))
                    .FirstOrDefault(m => AndroidHost.IdName(m.ItemId) == name || string.Equals(m.TitleFormatted?.ToString(), name, StringComparison.OrdinalIgnoreCase)));
                AndroidHost.PressMenuItem(menu, item?.ItemId ?? throw new ArgumentException("No menu item " + name));
                return;
            }
            var dialog = AndroidHost.Dialogs.LastOrDefault() ?? throw new ArgumentException("No dialog open");
            // By id, else the last view showing the text: a button comes after a title that reads the same.
            View byText = null;
            // An id match ends the search at once. A text match stores the view in byText, but the
            // assignment compares false, so the walk goes on and byText ends as the last text
            // match: a button reading "Delete" is chosen over a title that reads the same. The
            // "android:" prefix lets a framework id be given without it.
            var view = AndroidHost.Run(() => FindInTree(dialog.Window.DecorView, v => v.IsShown && (AndroidHost.IdName(v.Id) == name
                || AndroidHost.IdName(v.Id) == "android:" + name
                || string.Equals((v as TextView)?.Text, name, StringComparison.OrdinalIgnoreCase) && (byText = v) == null)) ?? byText);
            AndroidHost.Tap(view ?? throw new ArgumentException("No button " + name + " in the dialog"));
        }

        /// <summary>
        /// A depth-first, preorder search that gives the first view the predicate accepts, or null.
        /// It does not test visibility itself; the callers' predicates do.
        /// </summary>
        private static View FindInTree(View view, Func<View, bool> match)
        {
            if (match(view))
            {
                return view;
            }
            if (view is ViewGroup group)
            {
                for (var i = 0; i < group.ChildCount; i++)
                {
                    var found = FindInTree(group.GetChildAt(i), match);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }
}
