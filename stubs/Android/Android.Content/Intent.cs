// Stand-in for android.content.Intent, IntentFilter and ComponentName.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags
    {
        ClearTop = 0x04000000,
        NewTask = 0x10000000,
        SingleTop = 0x20000000,
    }

    public sealed class ComponentName : Java.Lang.Object
    {
        public ComponentName (string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public ComponentName (Context pkg, Java.Lang.Class cls) : this (pkg.PackageName, cls.Name)
        {
        }

        /// <summary>
        /// The .NET full type name is the class name here; Xamarin.Android uses the Java name the
        /// type is registered under, which can differ.
        /// </summary>
        public ComponentName (Context pkg, Type cls) : this (pkg.PackageName, cls.FullName)
        {
        }

        public string PackageName { get; private set; }
        public string ClassName { get; private set; }

        public override bool Equals (object obj)
        {
            var other = obj as ComponentName;
            return other != null && other.PackageName == PackageName && other.ClassName == ClassName;
        }

        public override int GetHashCode ()
        {
            return (PackageName + "/" + ClassName).GetHashCode ();
        }

        public override string ToString ()
        {
            return "ComponentInfo{" + PackageName + "/" + ClassName + "}";
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSearch = "android.intent.action.SEARCH";
        public const string ActionMediaButton = "android.intent.action.MEDIA_BUTTON";
        public const string ActionMediaMounted = "android.intent.action.MEDIA_MOUNTED";
        public const string ActionMediaUnmounted = "android.intent.action.MEDIA_UNMOUNTED";
        public const string ActionMediaRemoved = "android.intent.action.MEDIA_REMOVED";
        public const string ActionMediaEject = "android.intent.action.MEDIA_EJECT";
        public const string ActionMediaNofs = "android.intent.action.MEDIA_NOFS";
        public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
        public const string CategoryHome = "android.intent.category.HOME";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraKeyEvent = "android.intent.extra.KEY_EVENT";

        Bundle extras;
        readonly HashSet<string> categories = new HashSet<string> ();

        public Intent () { }

        public Intent (string action)
        {
            Action = action;
        }

        public Intent (string action, Android.Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public Intent (Context packageContext, Type type)
        {
            SetClass (packageContext, type);
        }

        public Intent (Intent o)
        {
            Action = o.Action;
            Data = o.Data;
            Component = o.Component;
            Flags = o.Flags;
            categories.UnionWith (o.categories);
            extras = o.extras == null ? null : new Bundle (o.extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public ComponentName Component { get; set; }
        public ActivityFlags Flags { get; set; }
        /// <summary>
        /// This is the intent's own bundle, so changing it changes the intent; Android's getExtras
        /// returns a copy.
        /// </summary>
        public Bundle Extras { get { return extras; } }
        /// <summary>
        /// Never null here, only empty; Android gives null until a category is added.
        /// </summary>
        public ICollection<string> Categories { get { return categories; } }

        public string DataString {
            get { return Data == null ? null : Data.ToString (); }
        }

        public Intent SetClass (Context packageContext, Type type)
        {
            Component = new ComponentName (packageContext, type);
            return this;
        }

        public Intent SetData (Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetComponent (ComponentName component)
        {
            Component = component;
            return this;
        }

        public Intent SetAction (string action)
        {
            Action = action;
            return this;
        }

        public Intent AddCategory (string category)
        {
            categories.Add (category);
            return this;
        }

        public Intent AddFlags (ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent SetFlags (ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        internal Intent Put (string name, object value)
        {
            if (extras == null)
                extras = new Bundle ();
            extras.Values [name] = value;
            return this;
        }

        public Intent PutExtra (string name, string value) { return Put (name, value); }
        public Intent PutExtra (string name, int value) { return Put (name, value); }
        public Intent PutExtra (string name, Java.Lang.Object value) { return Put (name, value); }

        public bool HasExtra (string name)
        {
            return extras != null && extras.ContainsKey (name);
        }

        T Get<T> (string name, T defaultValue)
        {
            object value;
            return extras != null && extras.Values.TryGetValue (name, out value) && value is T ? (T) value : defaultValue;
        }

        public string GetStringExtra (string name) { return Get<string> (name, null); }
        public int GetIntExtra (string name, int defaultValue) { return Get (name, defaultValue); }
        public bool GetBooleanExtra (string name, bool defaultValue) { return Get (name, defaultValue); }

        /// <summary>
        /// Android's form also lists categories and flags, and gives the component as
        /// package/class.
        /// </summary>
        public override string ToString ()
        {
            var parts = new List<string> ();
            if (Action != null) parts.Add ("act=" + Action);
            if (Data != null) parts.Add ("dat=" + Data);
            if (Component != null) parts.Add ("cmp=" + Component.ClassName);
            if (extras != null) parts.Add ("(has extras)");
            return "Intent { " + string.Join (" ", parts) + " }";
        }
    }

    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> actions = new List<string> ();

        public IntentFilter () { }

        public IntentFilter (string action)
        {
            AddAction (action);
        }

        public void AddAction (string action)
        {
            actions.Add (action);
        }

        /// <summary>
        /// The scheme is dropped, unlike Android, where a filter with schemes matches only intents
        /// whose data uses one of them.
        /// </summary>
        public void AddDataScheme (string scheme)
        {
        }

        public bool HasAction (string action)
        {
            return actions.Contains (action);
        }
    }
}
