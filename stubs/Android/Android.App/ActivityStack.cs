// Part of the Android stand-in: the process's activities, last in front, moved through their lifecycle
// as Android's activity manager does: launch modes, ClearTop, results, NoHistory, finishing.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class ActivityNotFoundException : Android.Util.AndroidRuntimeException
    {
        public ActivityNotFoundException (string message) : base (message) { }
    }

    static class ActivityStack
    {
        sealed class Record
        {
            public Activity Activity;
            public Record Caller;
            public int RequestCode;
            public bool Started, Resumed;
            public readonly List<Action> PendingResults = new List<Action> ();
        }

        static readonly List<Record> stack = new List<Record> ();
        static bool at_home;

        // The activity in front; none while the home screen is.
        public static Activity Top {
            get { return stack.Count == 0 || at_home ? null : stack [stack.Count - 1].Activity; }
        }

        static Record RecordOf (Activity activity)
        {
            return stack.FirstOrDefault (r => r.Activity == activity);
        }

        static ActivityAttribute AttributeOf (Type type)
        {
            return (ActivityAttribute) type.GetCustomAttributes (typeof (ActivityAttribute), false).FirstOrDefault () ?? new ActivityAttribute ();
        }

        // The activity an intent names: its class, or an activity whose filter takes it.
        public static Type Resolve (Intent intent)
        {
            if (intent.Component != null) {
                var name = intent.Component.ClassName;
                var named = AndroidProcess.Components<ActivityAttribute> ().FirstOrDefault (c =>
                    c.Item1.FullName == name || c.Item2.Name == name || AndroidProcess.JavaName (c.Item1) == name);
                return named == null ? null : named.Item1;
            }
            return AndroidProcess.Components<IntentFilterAttribute> ()
                .Where (c => typeof (Activity).IsAssignableFrom (c.Item1) && Takes (c.Item2, intent))
                .Select (c => c.Item1).FirstOrDefault ();
        }

        // A filter takes an intent as Android matches them: its action, its data's scheme and host
        // (no data where the filter names no scheme), and each of its categories, DEFAULT among them.
        static bool Takes (IntentFilterAttribute filter, Intent intent)
        {
            System.Uri data = null;
            if (intent.Data != null && !System.Uri.TryCreate (intent.DataString, UriKind.Absolute, out data))
                return false;
            // Only action, scheme, host and categories are compared in this stub, while Android
            // also matches the intent's MIME type against the filter's data types.
            return filter.Actions.Contains (intent.Action)
                && filter.DataScheme == (data == null ? null : data.Scheme)
                && (filter.DataHost == null || (data != null && filter.DataHost == data.Host))
                && intent.Categories.Append (Intent.CategoryDefault).All (c => filter.Categories != null && filter.Categories.Contains (c));
        }

        public static void Start (Activity caller, Intent intent, int requestCode)
        {
            var type = Resolve (intent);
            if (type == null && intent.Categories.Contains (Intent.CategoryHome)) {
                AndroidProcess.MainHandler.Post (GoHome);
                return;
            }
            // Another app takes what no activity of this one does: the device shows what it was handed.
            if (type == null && intent.Action == Intent.ActionView && intent.Data != null) {
                var scheme = intent.Data.ToString ().Split (':') [0];
                Kernel.Enqueue (scheme == "http" || scheme == "https" ? "browser" : "other app", intent.DataString);
                return;
            }
            if (type == null)
                throw new ActivityNotFoundException ("No Activity found to handle " + intent);
            intent = new Intent (intent);
            var from = caller == null ? null : RecordOf (caller);
            AndroidProcess.MainHandler.Post (() => Launch (from, type, intent, requestCode));
        }

        static void Launch (Record caller, Type type, Intent intent, int requestCode)
        {
            var attribute = AttributeOf (type);
            bool single_top = attribute.LaunchMode == LaunchMode.SingleTop || (intent.Flags & ActivityFlags.SingleTop) != 0;
            var existing = stack.LastOrDefault (r => r.Activity.GetType () == type && !r.Activity.IsFinishing);
            if ((intent.Flags & ActivityFlags.ClearTop) != 0 && existing != null) {
                foreach (var above in stack.SkipWhile (r => r != existing).Skip (1).Reverse ().ToList ())
                    Destroy (above);
                if (single_top) {
                    NewIntent (existing, intent);
                    return;
                }
                Destroy (existing);
            } else if (single_top && existing != null && existing == stack.Last ()) {
                NewIntent (existing, intent);
                return;
            }

            at_home = false;
            var previous = stack.LastOrDefault ();
            if (previous != null)
                Pause (previous);
            var activity = (Activity) Activator.CreateInstance (type);
            activity.Intent = intent;
            var record = new Record { Activity = activity, Caller = requestCode >= 0 ? caller : null, RequestCode = requestCode };
            stack.Add (record);
            // Always created with a null bundle in this stub, where Android hands a recreated
            // activity the state it saved.
            activity.OnCreate (null);
            if (!activity.IsFinishing) {
                activity.OnStart ();
                record.Started = true;
                Resume (record);
            }
            if (activity.IsFinishing) {
                Complete (record);
                return;
            }
            if (previous != null && stack.Contains (previous)) {
                Stop (previous);
                if (AttributeOf (previous.Activity.GetType ()).NoHistory)
                    Destroy (previous);
            }
        }

        static void NewIntent (Record record, Intent intent)
        {
            Pause (record);
            record.Activity.OnNewIntent (intent);
            Resume (record);
        }

        static void Pause (Record record)
        {
            if (!record.Resumed)
                return;
            record.Resumed = false;
            record.Activity.OnPause ();
        }

        static void Stop (Record record)
        {
            Pause (record);
            if (!record.Started)
                return;
            // The bundle is dropped after this call in this stub, so saved state never comes back,
            // unlike on Android.
            record.Activity.OnSaveInstanceState (new Bundle ());
            record.Started = false;
            record.Activity.OnStop ();
        }

        static void Destroy (Record record)
        {
            Stop (record);
            stack.Remove (record);
            record.Activity.IsFinishing = true;
            record.Activity.OnDestroy ();
            AndroidProcess.DismissDialogs (record.Activity);
        }

        static void Resume (Record record)
        {
            if (!record.Started) {
                record.Activity.OnRestart ();
                record.Activity.OnStart ();
                record.Started = true;
            }
            foreach (var result in record.PendingResults.ToList ())
                result ();
            record.PendingResults.Clear ();
            record.Resumed = true;
            record.Activity.OnResume ();
            if (!record.Activity.IsFinishing && record.Activity.OptionsMenu == null)
                CreateOptionsMenu (record.Activity);
        }

        public static void CreateOptionsMenu (Activity activity)
        {
            var menu = new Menu (activity);
            activity.OptionsMenu = menu;
            if (activity.OnCreateOptionsMenu (menu))
                activity.OnPrepareOptionsMenu (menu);
        }

        public static void Finish (Activity activity)
        {
            if (activity.IsFinishing)
                return;
            activity.IsFinishing = true;
            AndroidProcess.MainHandler.Post (() => {
                var record = RecordOf (activity);
                if (record != null)
                    Complete (record);
            });
        }

        // Takes a finishing activity off the stack; the one below comes to the front with its result.
        static void Complete (Record record)
        {
            bool was_top = record == stack.LastOrDefault ();
            Pause (record);
            if (record.Caller != null && stack.Contains (record.Caller)) {
                var activity = record.Activity;
                int request = record.RequestCode;
                record.Caller.PendingResults.Add (() =>
                    record.Caller.Activity.OnActivityResult (request, activity.ResultCode, activity.ResultData));
            }
            stack.Remove (record);
            if (was_top && stack.Count > 0)
                Resume (stack.Last ());
            Destroy (record);
        }

        // The context menu open over the activity, as the device shows it.
        public static Menu OpenMenu { get; private set; }
        static Activity open_menu_activity;

        public static void OpenContextMenu (Activity activity, View view, IContextMenuContextMenuInfo info)
        {
            var menu = new Menu (activity) { Info = info };
            activity.OnCreateContextMenu (menu, view, info);
            OpenMenu = menu.Size () > 0 ? menu : null;
            open_menu_activity = activity;
        }

        // The device's choice in the open context menu: the item's listener, else the activity.
        public static void SelectContextItem (MenuItem item)
        {
            OpenMenu = null;
            if (!item.InvokeListener ())
                open_menu_activity.OnContextItemSelected (item);
        }

        public static void CloseContextMenu ()
        {
            OpenMenu = null;
        }

        public static void Back ()
        {
            var top = Top;
            if (top != null)
                top.OnBackPressed ();
        }

        // The home screen comes to the front; the app's activities stop behind it.
        static void GoHome ()
        {
            if (stack.Count > 0)
                Stop (stack.Last ());
            at_home = true;
        }

        // The process killed: its activities and dialogs are gone, with no callbacks, as on Android.
        public static void Kill ()
        {
            stack.Clear ();
            AndroidProcess.Dialogs.Clear ();
            OpenMenu = null;
            at_home = false;
        }
    }
}
