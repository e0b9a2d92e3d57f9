// Stand-in for android.content.Context and ContextWrapper: what the app asks of its surroundings,
// answered by the process it runs in (Android.Runtime.AndroidProcess).
using System;
using System.IO;
using Android.Content.PM;
using Android.Content.Res;
using Android.Runtime;

namespace Android.Content
{
    [Flags]
    public enum FileCreationMode
    {
        Private = 0,
        MultiProcess = 4
    }

    [Flags]
    public enum Bind
    {
        AutoCreate = 1
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string AudioService = "audio";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";
        public const string NotificationService = "notification";
        public const string PowerService = "power";
        public const string SearchService = "search";
        public const string TelephonyService = "phone";
        public const string WifiService = "wifi";
        public const string WindowService = "window";

        public virtual string PackageName { get { return AndroidProcess.PackageName; } }
        public virtual Resources Resources { get { return AndroidProcess.Resources; } }
        /// <summary>
        /// Each call builds a new ApplicationInfo with only the package name set, unlike Android,
        /// which fills in the rest of the app's details.
        /// </summary>
        public virtual ApplicationInfo ApplicationInfo { get { return new ApplicationInfo { PackageName = PackageName }; } }
        public virtual PackageManager PackageManager { get { return new PackageManager (); } }
        public virtual ContentResolver ContentResolver { get { return new ContentResolver (); } }

        public virtual Java.IO.File FilesDir {
            get { return new Java.IO.File (AndroidProcess.DataFolder ("files")); }
        }

        public virtual Java.IO.File GetDir (string name, FileCreationMode mode)
        {
            return new Java.IO.File (AndroidProcess.DataFolder ("app_" + name));
        }

        public virtual ISharedPreferences GetSharedPreferences (string name, FileCreationMode mode)
        {
            return new SharedPreferences (Path.Combine (AndroidProcess.DataFolder ("shared_prefs"), name + ".xml"));
        }

        public virtual Java.Lang.Object GetSystemService (string name)
        {
            return AndroidProcess.GetSystemService (this, name);
        }

        public virtual void StartActivity (Intent intent)
        {
            AndroidProcess.StartActivity (this, intent, -1);
        }

        public virtual ComponentName StartService (Intent service)
        {
            return AndroidProcess.StartService (this, service);
        }

        public virtual bool StopService (Intent service)
        {
            return AndroidProcess.StopService (this, service);
        }

        public virtual bool BindService (Intent service, IServiceConnection conn, Bind flags)
        {
            return AndroidProcess.BindService (this, service, conn, flags);
        }

        public virtual void UnbindService (IServiceConnection conn)
        {
            AndroidProcess.UnbindService (conn);
        }

        // Returns the sticky broadcast the filter matches: the battery's state.
        public virtual Intent RegisterReceiver (BroadcastReceiver receiver, IntentFilter filter)
        {
            if (receiver != null)
                AndroidProcess.RegisterReceiver (this, receiver, filter);
            if (!filter.HasAction (Intent.ActionBatteryChanged))
                return null;
            // The battery is always reported the same way (status 2, level 100 of scale 100)
            // rather than in its real state, as Android would report it.
            return new Intent (Intent.ActionBatteryChanged).PutExtra ("status", 2).PutExtra ("level", 100).PutExtra ("scale", 100);
        }

        // Only a sender that holds broadcastPermission reaches the receiver.
        public virtual Intent RegisterReceiver (BroadcastReceiver receiver, IntentFilter filter, string broadcastPermission, Android.OS.Handler scheduler)
        {
            // The scheduler is ignored and the result is always null, while Android returns the
            // sticky broadcast the filter matches, as the two-argument overload above does for the
            // battery.
            AndroidProcess.RegisterReceiver (this, receiver, filter, broadcastPermission);
            return null;
        }

        public virtual void UnregisterReceiver (BroadcastReceiver receiver)
        {
            AndroidProcess.UnregisterReceiver (receiver);
        }

        public virtual void SendBroadcast (Intent intent)
        {
            AndroidProcess.SendBroadcast (intent);
        }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper () { }
        public ContextWrapper (IntPtr handle, JniHandleOwnership transfer) { }
    }
}
