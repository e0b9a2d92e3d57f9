// Part of the Android stand-in: the device's input and screen in the app's main process. It takes the
// device's commands (taps, typing, keys, intents) and prints what the screen shows.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Runtime
{
    /// <summary>
    /// Turns one line of text into a user or system action and describes the resulting screen as
    /// text. Execute splits the line into a command word, a first argument and the remainder, then
    /// dispatches on the word. It returns null when the action ran or the line is blank, and a
    /// message for an unknown word; a failed lookup throws InvalidOperationException. Views are
    /// looked up in the frontmost showing dialog, else in the top activity's window. Search
    /// suggestions and answers from bound services build up in the shared lists until Screen prints
    /// and clears them, and Screen also empties the toast, crash, browser and other-app queues, so
    /// each message is reported once.
    /// </summary>
    static class DeviceShell
    {
        static readonly List<string> suggestions = new List<string> (), suggestion_data = new List<string> ();
        static readonly List<string> answers = new List<string> ();

        public static string Execute (string line)
        {
            var words = line.Trim ().Split (new [] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return null;
            string arg = words.Length > 1 ? words [1] : null;
            string rest = words.Length > 2 ? words [2] : null;
            string all = words.Length > 1 ? line.Trim ().Substring (words [0].Length).Trim () : null;
            switch (words [0]) {
            case "launch": Launch (); break;
            case "tap": Tap (arg); break;
            case "longtap": LongTap (arg, rest); break;
            case "type": Find (arg).Let<TextView> (v => v.Text = rest ?? ""); break;
            case "item": Item (arg, rest); break;
            case "link": Link (arg, rest); break;
            case "menu": Menu (all); break;
            case "ctxmenu": ContextMenu (arg, rest); break;
            case "dialog": Dialog (all); break;
            case "back": Back (); break;
            case "search": Search (all, -1); break;
            case "suggestion": Search (rest, Int32.Parse (arg)); break;
            case "open": Start (new Intent (Intent.ActionView, Android.Net.Uri.Parse (all))); break;
            case "intent": SendIntent (arg, rest); break;
            case "bind": Application.Context.BindService (new Intent (arg), new CallingApp ((rest ?? "").Split (' ')), Bind.AutoCreate); break;
            case "key": Key (arg); break;
            case "wifi": new Android.Net.Wifi.WifiManager ().SetWifiEnabled (arg == "on"); break;
            case "widget": if (arg != null) Widget ().FindViewById (ResourceTable.IdOf ("Id", arg)).PerformClick (); break;
            case "seek": Find (arg).Let<SeekBar> (v => v.SeekByUser (Int32.Parse (rest))); break;
            case "nav": ActivityStack.Top.ActionBar.SelectNavigationItem (Int32.Parse (arg)); break;
            case "screen": case "wait": break;
            default: return "unknown command: " + words [0];
            }
            return null;
        }

        static void Let<T> (this View view, Action<T> action) where T : View
        {
            var target = view as T;
            if (target == null)
                throw new InvalidOperationException ("not a " + typeof (T).Name);
            action (target);
        }

        // The launcher's tap on the app's icon, and the widget placed on the home screen.
        static void Launch ()
        {
            var intent = AndroidProcess.LaunchIntent ();
            intent.AddFlags (ActivityFlags.NewTask);
            Start (intent);
            Application.Context.SendBroadcast (new Intent (AppWidgetProvider.ActionAppwidgetUpdate));
        }

        static void Start (Intent intent)
        {
            intent.AddFlags (ActivityFlags.NewTask);
            Application.Context.StartActivity (intent);
        }

        static Dialog TopDialog {
            get { return AndroidProcess.Dialogs.LastOrDefault (d => d.IsShowing); }
        }

        // A view by its id's name, or a number N for the Nth text field: in the dialog in front, else in the activity.
        static View Find (string name)
        {
            int id = ResourceTable.IdOf ("Id", name);
            var dialog = TopDialog;
            var root = dialog != null ? dialog.ContentView : ActivityStack.Top == null ? null : ActivityStack.Top.Window.ContentView;
            int index;
            var view = root == null ? null : Int32.TryParse (name, out index) ? Views<EditText> (root).ElementAtOrDefault (index) : root.FindViewById (id);
            if (view == null)
                throw new InvalidOperationException ("no view " + name + " on the screen");
            return view;
        }

        static IEnumerable<T> Views<T> (View view) where T : View
        {
            if (view is T)
                yield return (T) view;
            var group = view as ViewGroup;
            if (group != null)
                for (int i = 0; i < group.ChildCount; i++)
                    foreach (var child in Views<T> (group.GetChildAt (i)))
                        yield return child;
        }

        static void Tap (string name)
        {
            var item = ActivityStack.Top == null || TopDialog != null ? null : ActionItem (ActivityStack.Top, name);
            if (item != null && ResourceTable.IdOf ("Id", name) != 0 && ActivityStack.Top.FindViewById (ResourceTable.IdOf ("Id", name)) != null)
                item = null;
            if (item != null) {
                SelectOptionsItem (ActivityStack.Top, item);
                return;
            }
            var view = Find (name);
            if (!Shown (view))
                throw new InvalidOperationException (name + " is not shown");
            view.PerformClick ();
        }

        static bool Shown (View view)
        {
            for (var v = view; v != null; v = v.Parent as View)
                if (v.Visibility != ViewStates.Visible)
                    return false;
            return true;
        }

        // A long press on a view, or on a list's item N: the item's own handler, the list's, else its context menu.
        static void LongTap (string name, string item)
        {
            if (item != null) {
                var list = List (name);
                int position = Int32.Parse (item);
                var target = list.ItemView (position);
                if (!target.PerformLongClick () && !list.PerformItemLongClick (target, position, list.ItemId (position))
                        && ActivityStack.Top.ContextMenuViews.Contains (list))
                    ActivityStack.OpenContextMenu (ActivityStack.Top, list, new AdapterView.AdapterContextMenuInfo (target, position, list.ItemId (position)));
                return;
            }
            var view = Find (name);
            if (!view.PerformLongClick () && ActivityStack.Top.ContextMenuViews.Contains (view))
                ActivityStack.OpenContextMenu (ActivityStack.Top, view, null);
        }

        static AdapterView List (string name)
        {
            var list = Find (name) as AdapterView;
            if (list == null)
                throw new InvalidOperationException (name + " is not a list");
            return list;
        }

        // A tap on a list's item (the item's own click handler, else the list's; none on a disabled
        // item), or on the view with the given id inside it (it, else the nearest of its parents that takes clicks).
        static void Item (string name, string rest)
        {
            var words = rest.Split (new [] { ' ' }, 2);
            int position = Int32.Parse (words [0]);
            var list = List (name);
            var view = list.ItemView (position);
            if (words.Length > 1) {
                var inner = view.FindViewById (ResourceTable.IdOf ("Id", words [1]));
                if (inner == null || !Shown (inner))
                    throw new InvalidOperationException ("no view " + words [1] + " in item " + position);
                for (var target = inner; target != null && !target.PerformClick () && target != view; target = target.Parent as View) {
                }
            } else if (list.ItemEnabled (position) && !view.PerformClick ()) {
                list.PerformItemClick (view, position, list.ItemId (position));
            }
        }

        // A tap on a link in a text: in the view with the given id, or in list item N of it.
        static void Link (string name, string rest)
        {
            var view = Find (name);
            var words = rest.Split (new [] { ' ' }, 2);
            int position;
            if (view is AdapterView && words.Length > 1 && Int32.TryParse (words [0], out position)) {
                view = List (name).ItemView (position);
                rest = words [1];
            }
            var link = Views<TextView> (view).SelectMany (v => v.Spans.Where (s => s.Item1 is Android.Text.Style.ClickableSpan
                && v.Text.Substring (s.Item2, s.Item3 - s.Item2) == rest).Select (s => Tuple.Create (v, s.Item1))).FirstOrDefault ();
            if (link == null)
                throw new InvalidOperationException ("no link " + rest);
            ((Android.Text.Style.ClickableSpan) link.Item2).OnClick (link.Item1);
        }

        // The context menu of a list's item, and a choice in it.
        static void ContextMenu (string name, string rest)
        {
            var words = rest.Split (new [] { ' ' }, 2);
            int position = Int32.Parse (words [0]);
            var list = List (name);
            var activity = ActivityStack.Top;
            if (!activity.ContextMenuViews.Contains (list))
                throw new InvalidOperationException (name + " has no context menu");
            var view = list.ItemView (position);
            ActivityStack.OpenContextMenu (activity, list, new AdapterView.AdapterContextMenuInfo (view, position, list.ItemId (position)));
            if (words.Length > 1)
                Dialog (words [1]);
        }

        static MenuItem ActionItem (Activity activity, string name)
        {
            var menu = activity.OptionsMenu;
            if (menu == null || name == null)
                return null;
            int id = ResourceTable.IdOf ("Id", name);
            return menu.Items.FirstOrDefault (i => i.IsVisible && ((id != 0 && i.ItemId == id) || i.Title == name));
        }

        static void SelectOptionsItem (Activity activity, MenuItem item)
        {
            if (!item.IsEnabled)
                return;
            if (item.ActionView is SearchView) {
                activity.OnSearchRequested ();
                return;
            }
            if (!item.InvokeListener ())
                activity.OnOptionsItemSelected (item);
        }

        static void Menu (string name)
        {
            var activity = ActivityStack.Top;
            if (activity == null)
                throw new InvalidOperationException ("the home screen has no menu");
            ActivityStack.CreateOptionsMenu (activity);
            if (name == null)
                return;
            var item = ActionItem (activity, name);
            if (item == null)
                throw new InvalidOperationException ("no menu item " + name);
            SelectOptionsItem (activity, item);
        }

        // A button or item of the dialog in front, or an item of the open context menu.
        static void Dialog (string button)
        {
            var menu = ActivityStack.OpenMenu;
            if (menu != null) {
                var item = menu.Items.FirstOrDefault (i => i.Title == button || ResourceTable.NameOf (i.ItemId) == button);
                if (item == null)
                    throw new InvalidOperationException ("no menu item " + button);
                ActivityStack.SelectContextItem (item);
                return;
            }
            var dialog = TopDialog as AlertDialog;
            if (dialog == null)
                throw new InvalidOperationException ("no dialog");
            var picker = dialog as DatePickerDialog;
            DateTime date;
            if (picker != null && DateTime.TryParse (button, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date)) {
                picker.DateSet (picker, new DatePickerDialog.DateSetEventArgs (date));
                picker.Dismiss ();
                return;
            }
            int which;
            switch (button.ToLowerInvariant ()) {
            case "positive": which = DialogInterface.ButtonPositive; break;
            case "negative": which = DialogInterface.ButtonNegative; break;
            case "neutral": which = DialogInterface.ButtonNeutral; break;
            default:
                var named = dialog.Buttons.Where (b => b.Value.Item1 == button).Select (b => (int?) b.Key).FirstOrDefault ();
                if (named != null)
                    which = named.Value;
                else if (dialog.Items != null && Array.IndexOf (dialog.Items, button) >= 0)
                    which = Array.IndexOf (dialog.Items, button);
                else if (!Int32.TryParse (button, out which))
                    throw new InvalidOperationException ("no button " + button);
                break;
            }
            dialog.Press (which);
        }

        static void Back ()
        {
            var dialog = TopDialog;
            if (ActivityStack.OpenMenu != null) {
                ActivityStack.CloseContextMenu ();
            } else if (AndroidProcess.SearchingActivity != null) {
                AndroidProcess.SearchingActivity = null;
            } else if (dialog != null) {
                if (dialog.Cancelable)
                    dialog.Cancel ();
            } else {
                ActivityStack.Back ();
            }
        }

        // Android's search box: suggestions from the app's content provider as the query is typed,
        // then the query, or the chosen suggestion's data, to the searchable activity. No text submits nothing.
        static void Search (string query, int suggestion)
        {
            var activity = ActivityStack.Top;
            if (AndroidProcess.SearchingActivity == null && activity != null)
                activity.OnSearchRequested ();
            if (String.IsNullOrEmpty (query))
                return;
            var provider = AndroidProcess.Components<ContentProviderAttribute> ().FirstOrDefault ();
            suggestions.Clear ();
            suggestion_data.Clear ();
            if (provider != null) {
                var cursor = Application.Context.ContentResolver.Query (Android.Net.Uri.Parse (
                    "content://" + provider.Item2.Authorities [0] + "/search_suggest_query/" + Uri.EscapeDataString (query)), null, null, null, null);
                if (cursor != null)
                    for (int i = 0; cursor.MoveToPosition (i); i++) {
                        suggestions.Add (cursor.GetString (cursor.GetColumnIndex (SearchManager.SuggestColumnText1)));
                        suggestion_data.Add (cursor.GetString (cursor.GetColumnIndex (SearchManager.SuggestColumnIntentExtraData)));
                    }
            }
            if (suggestion >= suggestions.Count)
                throw new InvalidOperationException ("no suggestion " + suggestion);
            AndroidProcess.SearchingActivity = null;
            var intent = new Intent (Intent.ActionSearch);
            if (suggestion < 0) {
                intent.PutExtra (SearchManager.Query, query);
            } else {
                intent.PutExtra ("user_query", query);
                intent.PutExtra (SearchManager.ExtraDataKey, suggestion_data [suggestion]);
            }
            intent.Component = new ComponentName (AndroidProcess.PackageName, AndroidProcess.Searchable ().FullName);
            Start (intent);
        }

        // Another app's intent by its action: to the activity that takes it, else the service, else a broadcast.
        static void SendIntent (string action, string extras)
        {
            var intent = new Intent (action);
            foreach (var pair in (extras ?? "").Split (new [] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) {
                var kv = pair.Split (new [] { '=' }, 2);
                intent.PutExtra (kv [0], kv.Length > 1 ? kv [1] : "");
            }
            var context = Application.Context;
            var component = new Intent (intent) { Component = new ComponentName (AndroidProcess.PackageName, action), Action = null };
            if (ActivityStack.Resolve (intent) != null)
                Start (intent);
            else if (ActivityStack.Resolve (component) != null)
                Start (component);
            else if (context.StartService (intent) == null)
                AndroidProcess.SendBroadcast (intent, false);
        }

        // Another app bound to a service: it calls each method of the service's interface, with the
        // given words as the arguments in turn, and the screen shows the answers.
        class CallingApp : Java.Lang.Object, IServiceConnection
        {
            readonly string [] words;

            public CallingApp (string [] words)
            {
                this.words = words;
            }

            public void OnServiceConnected (ComponentName name, IBinder service)
            {
                int next = 0;
                foreach (var method in service.GetType ().GetInterfaces ().Where (i => i != typeof (IInterface) && typeof (IInterface).IsAssignableFrom (i))
                        .SelectMany (i => i.GetMethods ())) {
                    var args = method.GetParameters ().Select (p => (object) words.ElementAtOrDefault (next++)).ToArray ();
                    answers.Add (method.Name + " = " + (method.Invoke (service, args) ?? "null"));
                }
                Application.Context.UnbindService (this);
            }
        }

        // A media button: a key down and up to the receiver registered with the audio manager.
        static void Key (string name)
        {
            Keycode code;
            switch (name) {
            case "media_play_pause": code = Keycode.MediaPlayPause; break;
            case "media_next": code = Keycode.MediaNext; break;
            case "media_previous": code = Keycode.MediaPrevious; break;
            default: throw new InvalidOperationException ("unknown key " + name);
            }
            var receiver = Kernel.GetDeviceData ("media-button") as string;
            if (receiver == null)
                return;
            foreach (var action in new [] { KeyEventActions.Down, KeyEventActions.Up }) {
                var intent = new Intent (Intent.ActionMediaButton);
                intent.Component = new ComponentName (AndroidProcess.PackageName, receiver);
                intent.PutExtra (Intent.ExtraKeyEvent, new KeyEvent (action, code));
                Application.Context.SendBroadcast (intent);
            }
        }

        static View Widget ()
        {
            var packed = Kernel.GetDeviceData ("widget") as object [];
            if (packed == null)
                throw new InvalidOperationException ("the widget has not been drawn");
            return RemoteViews.Apply (Application.Context, packed);
        }

        // What the screen shows.
        public static string Screen (bool widget)
        {
            var text = new StringBuilder ();
            var activity = ActivityStack.Top;
            if (activity == null) {
                text.AppendLine ("home screen");
            } else {
                text.AppendFormat ("activity {0}: {1}", activity.GetType ().Name, activity.Title).AppendLine ();
                var bar = activity.ActionBar;
                if (bar != null) {
                    text.Append ("action bar: ").Append (bar.NavigationMode == ActionBarNavigationMode.List && bar.NavigationAdapter != null
                        ? String.Join (" | ", Enumerable.Range (0, bar.NavigationAdapter.Count).Select (i =>
                            (i == bar.SelectedNavigationIndex ? "*" : "") + Flatten (bar.NavigationAdapter.GetView (i, null, null))))
                        : bar.Title);
                    if (activity.OptionsMenu != null)
                        foreach (var item in activity.OptionsMenu.Items.Where (i => i.IsVisible))
                            text.AppendFormat (" [{0}{1}]", item.Title ?? ResourceTable.NameOf (item.ItemId), item.IsEnabled ? "" : " disabled");
                    text.AppendLine ();
                }
                if (activity.Window.ContentView != null)
                    Print (text, activity.Window.ContentView, 1);
            }
            if (AndroidProcess.SearchingActivity != null)
                text.AppendLine ("search box");
            foreach (var suggestion in suggestions)
                text.Append ("  suggestion: ").AppendLine (suggestion);
            suggestions.Clear ();
            foreach (var answer in answers)
                text.Append ("  service: ").AppendLine (answer);
            answers.Clear ();
            var menu = ActivityStack.OpenMenu;
            if (menu != null) {
                text.Append ("context menu: ").AppendLine (menu.HeaderTitle);
                foreach (var item in menu.Items.Where (i => i.IsVisible))
                    text.AppendFormat ("  [{0}]{1}", item.Title, item.IsChecked ? " checked" : "").AppendLine ();
            }
            foreach (var dialog in AndroidProcess.Dialogs.Where (d => d.IsShowing)) {
                var alert = dialog as AlertDialog;
                text.Append ("dialog: ").AppendLine (dialog.TitleText);
                if (alert != null && alert.Message != null)
                    text.Append ("  ").AppendLine (alert.Message);
                if (dialog.ContentView != null)
                    Print (text, dialog.ContentView, 1);
                if (alert != null && alert.Items != null)
                    for (int i = 0; i < alert.Items.Length; i++)
                        text.AppendFormat ("  [{0}] {1}", i, alert.Items [i]).AppendLine ();
                if (alert != null && alert.Buttons.Count > 0)
                    text.Append ("  ").AppendLine (String.Join (" ", alert.Buttons.Keys.Select (k =>
                        "[" + alert.Buttons [k].Item1 + (alert.GetButton (k).Enabled ? "" : " disabled") + "]")));
            }
            foreach (var kind in new [] { "toast", "crash", "browser", "other app" }) {
                var queue = Kernel.GetDeviceData (kind) as ConcurrentQueue<string>;
                string message;
                while (queue != null && queue.TryDequeue (out message))
                    text.Append (kind).Append (": ").AppendLine (message);
            }
            foreach (var notification in Kernel.DeviceData ("notification:")) {
                var packed = (object []) notification.Value;
                text.AppendFormat ("notification {0}: {1}", notification.Key, packed [1]);
                if (packed [2] != null)
                    text.Append (" | ").Append (Flatten (RemoteViews.Apply (Application.Context, (object []) packed [2])));
                text.AppendLine ();
            }
            if (Kernel.GetDeviceData ("wifi-off") != null)
                text.AppendLine (Kernel.GetDeviceData ("mobile-up") != null ? "status bar: mobile network" : "status bar: no network");
            if (widget) {
                text.AppendLine ("widget:");
                Print (text, Widget (), 1);
            }
            return text.ToString ();
        }

        static string Describe (View view)
        {
            var parts = new List<string> ();
            var name = ResourceTable.NameOf (view.Id);
            var text = view as TextView;
            if (text != null && text.Text.Length > 0)
                parts.Add ("\"" + text.Text + "\"");
            else if (text != null && !String.IsNullOrEmpty (text.Hint))
                parts.Add ("hint \"" + text.Hint + "\"");
            var image = view as ImageView;
            if (image != null && image.Drawable != null && image.Drawable.Name != null)
                parts.Add ("image " + image.Drawable.Name);
            var compound = view as CompoundButton;
            if (compound != null)
                parts.Add (compound.Checked ? "checked" : "unchecked");
            var progress = view as ProgressBar;
            if (progress != null && !progress.Indeterminate)
                parts.Add ("progress " + progress.Progress + "/" + progress.Max);
            var web = view as Android.Webkit.WebView;
            if (web != null && web.Url != null)
                parts.Add ("url " + web.Url);
            if (!view.Enabled)
                parts.Add ("disabled");
            if (name == null && parts.Count == 0)
                return null;
            return (name ?? "-") + " (" + view.GetType ().Name + ")" + (parts.Count > 0 ? " " + String.Join (" ", parts) : "");
        }

        static void Print (StringBuilder text, View view, int depth)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            var line = Describe (view);
            if (line != null) {
                text.Append (' ', depth * 2).AppendLine (line);
                depth++;
            }
            var list = view as AdapterView;
            if (list != null) {
                for (int i = 0; i < list.ItemCount; i++)
                    text.Append (' ', depth * 2).AppendFormat ("[{0}] {1}", i, Flatten (list.ItemView (i))).AppendLine ();
                return;
            }
            var group = view as ViewGroup;
            if (group != null)
                for (int i = 0; i < group.ChildCount; i++)
                    Print (text, group.GetChildAt (i), depth);
        }

        // A list item in one line: the texts and states of its visible views.
        static string Flatten (View view)
        {
            var parts = new List<string> ();
            Collect (view, parts);
            return String.Join (" | ", parts) + (view.Selected ? " (selected)" : "") + (view.Enabled ? "" : " (disabled)");
        }

        static void Collect (View view, List<string> parts)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            var text = view as TextView;
            if (text != null && text.Text.Length > 0)
                parts.Add (text.Text + (view.Enabled ? "" : " (disabled)"));
            var compound = view as CompoundButton;
            if (compound != null)
                parts.Add (compound.Checked ? "[x]" : "[ ]");
            var group = view as ViewGroup;
            if (group != null)
                for (int i = 0; i < group.ChildCount; i++)
                    Collect (group.GetChildAt (i), parts);
        }
    }
}
