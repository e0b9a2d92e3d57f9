// Part of the Android stand-in: one process of the app. Each process has its own copy of this assembly
// and of the app (the second in its own load context), so its statics are its own, as on Android.
// Processes reach each other only through the kernel (Kernel.cs), with framework types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;

namespace Android.Runtime
{
    static class AndroidProcess
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

        public static Assembly App { get; private set; }
        public static string PackageName { get; private set; }
        public static string VersionName { get; private set; }
        public static int VersionCode { get; private set; }
        public static string ProcessName { get; private set; }
        public static int Pid { get; private set; }
        public static string DataRoot { get; private set; }
        public static Android.App.Application Application { get; private set; }
        public static Resources Resources { get; private set; }
        public static Handler MainHandler { get; private set; }

        static readonly Dictionary<string, Java.Lang.Object> system_services = new Dictionary<string, Java.Lang.Object> ();
        static readonly List<Tuple<BroadcastReceiver, IntentFilter, string>> receivers = new List<Tuple<BroadcastReceiver, IntentFilter, string>> ();
        // The permissions the manifest asks for, which the app holds.
        static string [] permissions;
        static readonly Dictionary<Type, Service> services = new Dictionary<Type, Service> ();
        static readonly Dictionary<Type, IBinder> service_binders = new Dictionary<Type, IBinder> ();
        static readonly List<Tuple<IServiceConnection, Type>> connections = new List<Tuple<IServiceConnection, Type>> ();

        // Starts the process: its main thread, then the app's Application on it.
        public static void Start (Assembly app, string processName, int pid,
            System.Collections.Concurrent.ConcurrentDictionary<string, Tuple<int, object>> device)
        {
            Kernel.Attach (device);
            App = app;
            ProcessName = processName;
            Pid = pid;
            DataRoot = ((string []) device [":app"].Item2) [1];
            var folder = Path.GetDirectoryName (app.Location);
            var manifest = XDocument.Load (Path.Combine (folder, "Properties", "AndroidManifest.xml")).Root;
            PackageName = (string) manifest.Attribute ("package");
            VersionName = (string) manifest.Attribute (android + "versionName");
            VersionCode = (int?) manifest.Attribute (android + "versionCode") ?? 1;
            permissions = manifest.Elements ("uses-permission").Select (e => (string) e.Attribute (android + "name")).ToArray ();
            ResourceTable.Load (app);
            Resources = new Resources ();
            MainHandler = new Handler (Looper.StartMain (processName));
            Kernel.Register (processName, Pid, Receive);
            MainHandler.Post (() => {
                var type = Components<ApplicationAttribute> ().Select (c => c.Item1).FirstOrDefault () ?? typeof (Android.App.Application);
                Application = (Android.App.Application) Activator.CreateInstance (type,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                    new object [] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
                Application.OnCreate ();
            });
        }

        static readonly List<Dialog> dialogs = new List<Dialog> ();

        public static IList<Dialog> Dialogs { get { return dialogs; } }

        public static void ShowDialog (Dialog dialog)
        {
            dialogs.Add (dialog);
        }

        public static void RemoveDialog (Dialog dialog)
        {
            dialogs.Remove (dialog);
        }

        public static void DismissDialogs (Activity activity)
        {
            foreach (var dialog in dialogs.Where (d => d.Context == activity).ToList ())
                dialog.Dismiss ();
        }

        public static void ShowToast (string text)
        {
            Kernel.Enqueue ("toast", text);
        }

        // A notification crosses to the device as its icon, ticker, views and content intent.
        public static void Notify (int id, Notification notification)
        {
            Kernel.SetDeviceData ("notification:" + id, notification == null ? null : new object [] {
                ResourceTable.NameOf (notification.Icon), notification.TickerText,
                notification.ContentView == null ? null : notification.ContentView.Pack (),
                notification.ContentIntent == null ? null : notification.ContentIntent.Pack ()
            });
        }

        // The search box that OnSearchRequested opens, and the activity it opened over.
        public static Activity SearchingActivity { get; set; }

        public static void SearchRequested (Activity activity)
        {
            SearchingActivity = activity;
        }

        static readonly Dictionary<string, ContentProvider> providers = new Dictionary<string, ContentProvider> ();

        /// <summary>
        /// Providers are created on first request, in the process that asks, whereas Android
        /// creates a process's providers when it starts, before the Application's OnCreate.
        /// </summary>
        public static ContentProvider Provider (string authority)
        {
            lock (providers) {
                ContentProvider provider;
                if (!providers.TryGetValue (authority, out provider)) {
                    var type = Components<ContentProviderAttribute> ().Where (c => c.Item2.Authorities.Contains (authority)).Select (c => c.Item1).FirstOrDefault ();
                    if (type == null)
                        return null;
                    providers [authority] = provider = (ContentProvider) Activator.CreateInstance (type);
                    provider.OnCreate ();
                }
                return provider;
            }
        }

        // The label of an activity, or else of the application.
        public static string Label (Type activity)
        {
            var attribute = (ActivityAttribute) activity.GetCustomAttributes (typeof (ActivityAttribute), false).FirstOrDefault ();
            var label = attribute == null ? null : attribute.Label;
            if (label == null)
                label = Components<ApplicationAttribute> ().Select (c => c.Item2.Label).FirstOrDefault ();
            return ResourceTable.Text (label);
        }

        // The activity the application's "android.app.default_searchable" names.
        public static Type Searchable ()
        {
            var name = Components<MetaDataAttribute> ().Where (c => c.Item2.Name == "android.app.default_searchable").Select (c => c.Item2.Value).First ();
            return Components<ActivityAttribute> ().Select (c => c.Item1).First (t => String.Equals (JavaName (t), name, StringComparison.OrdinalIgnoreCase));
        }

        // The Java name Xamarin gives a class: its namespace in lower case.
        public static string JavaName (Type type)
        {
            return type.Namespace.ToLowerInvariant () + "." + type.Name;
        }

        public static void RunOnMain (Action action)
        {
            Looper.MainLooper.Invoke (action);
        }

        public static string DataFolder (string name)
        {
            var path = Path.Combine (DataRoot, "data", PackageName, name);
            Directory.CreateDirectory (path);
            return path;
        }

        // The app's components of one kind, with their attribute.
        public static IEnumerable<Tuple<Type, T>> Components<T> () where T : Attribute
        {
            foreach (var type in App.GetTypes ())
                foreach (T attribute in type.GetCustomAttributes (typeof (T), false))
                    yield return Tuple.Create (type, attribute);
        }

        public static Type ComponentType (ComponentName component)
        {
            return App.GetType (component.ClassName);
        }

        public static Intent LaunchIntent ()
        {
            var launcher = Components<ActivityAttribute> ().First (c => c.Item2.MainLauncher).Item1;
            var intent = new Intent (Intent.ActionMain);
            intent.Component = new ComponentName (PackageName, launcher.FullName);
            return intent;
        }

        public static Java.Lang.Object GetSystemService (Context context, string name)
        {
            if (name == Context.LayoutInflaterService)
                return Android.Views.LayoutInflater.From (context);
            lock (system_services) {
                Java.Lang.Object service;
                if (!system_services.TryGetValue (name, out service))
                    system_services [name] = service = SystemServices.Create (name);
                return service;
            }
        }

        public static void StartActivity (Context context, Intent intent, int requestCode)
        {
            ActivityStack.Start (context as Activity, intent, requestCode);
        }

        // Services: started here when the component belongs to this process, else by its own process.
        static string ProcessOf (Type service)
        {
            var attribute = (ServiceAttribute) service.GetCustomAttributes (typeof (ServiceAttribute), false).FirstOrDefault ();
            var process = attribute == null ? null : attribute.Process;
            return String.IsNullOrEmpty (process) ? PackageName : process.StartsWith (":") ? PackageName + process : process;
        }

        static Type ServiceType (Intent intent)
        {
            if (intent.Component != null)
                return ComponentType (intent.Component);
            // An intent without a component is matched on its action alone, and only among this
            // app's own services, whereas Android's matching also tests categories and data.
            return Components<IntentFilterAttribute> ()
                .Where (c => typeof (Service).IsAssignableFrom (c.Item1) && c.Item2.Actions.Contains (intent.Action))
                .Select (c => c.Item1).FirstOrDefault ();
        }

        public static ComponentName StartService (Context context, Intent intent)
        {
            var type = ServiceType (intent);
            if (type == null)
                return null;
            Kernel.Send (ProcessOf (type), "start-service", type.FullName, Kernel.Pack (intent));
            return new ComponentName (PackageName, type.FullName);
        }

        public static bool StopService (Context context, Intent intent)
        {
            var type = ServiceType (intent);
            if (type == null)
                return false;
            // Reports true whenever the component resolves, even if no instance of the service is
            // running, whereas Android returns true only when a running service was stopped.
            Kernel.Send (ProcessOf (type), "stop-service", type.FullName, null);
            return true;
        }

        public static bool BindService (Context context, Intent intent, IServiceConnection connection, Bind flags)
        {
            var type = ServiceType (intent);
            if (type == null)
                return false;
            lock (connections)
                connections.Add (Tuple.Create (connection, type));
            var name = new ComponentName (PackageName, type.FullName);
            Action<object> connected = binder => MainHandler.Post (() => {
                lock (connections)
                    if (!connections.Any (c => c.Item1 == connection))
                        return;
                connection.OnServiceConnected (name, Kernel.ImportBinder (binder));
            });
            Kernel.Send (ProcessOf (type), "bind-service", type.FullName, Kernel.Pack (intent), connected);
            return true;
        }

        public static void UnbindService (IServiceConnection connection)
        {
            // Unbinding only forgets the connection, so the service is not told and keeps running,
            // whereas Android calls OnUnbind and destroys a service that was only bound once its
            // last client leaves.
            lock (connections)
                connections.RemoveAll (c => c.Item1 == connection);
        }

        // permission: what a broadcast's sender must hold to reach the receiver, or null.
        public static void RegisterReceiver (Context context, BroadcastReceiver receiver, IntentFilter filter, string permission = null)
        {
            lock (receivers)
                receivers.Add (Tuple.Create (receiver, filter, permission));
        }

        public static void UnregisterReceiver (BroadcastReceiver receiver)
        {
            lock (receivers)
                receivers.RemoveAll (r => r.Item1 == receiver);
        }

        // A broadcast reaches every process: its registered receivers and the manifest's. Sent by
        // another app (fromApp false), it holds none of the app's permissions.
        public static void SendBroadcast (Intent intent, bool fromApp = true)
        {
            Kernel.Broadcast (Kernel.Pack (intent), fromApp ? permissions : new string [0]);
        }

        // What another process (or this one) asks of this process: answered at once for "idle",
        // else later on the main thread, as Android delivers intents.
        static object Receive (string what, object [] args)
        {
            if (what == "idle")
                return Looper.MainLooper.IsIdle ((long) args [0]);
            if (what == "command" || what == "screen") {
                string answer = null;
                RunOnMain (() => {
                    try {
                        answer = what == "command" ? DeviceShell.Execute ((string) args [0]) : DeviceShell.Screen ((bool) args [0]);
                    } catch (Exception e) {
                        answer = "error: " + (e is System.Reflection.TargetInvocationException ? e.InnerException : e);
                    }
                });
                return answer;
            }
            MainHandler.Post (() => {
                switch (what) {
                case "start-service": {
                    var service = EnsureService (App.GetType ((string) args [0]));
                    // Flags are always 0 and the start id is always 1, whereas Android passes a
                    // start id that counts up with each start of the service.
                    service.OnStartCommand (Kernel.Unpack (args [1]), 0, 1);
                    break;
                }
                case "stop-service": {
                    Service service;
                    var type = App.GetType ((string) args [0]);
                    // The service is destroyed here even while clients are bound to it, whereas
                    // Android keeps running a service that has clients bound with AutoCreate.
                    if (services.TryGetValue (type, out service)) {
                        services.Remove (type);
                        service_binders.Remove (type);
                        service.OnDestroy ();
                    }
                    break;
                }
                case "bind-service": {
                    var type = App.GetType ((string) args [0]);
                    var service = EnsureService (type);
                    IBinder binder;
                    // One binder is kept per service type whatever the intent, whereas Android
                    // calls OnBind again for an intent that does not filter-equal the one first
                    // bound.
                    if (!service_binders.TryGetValue (type, out binder))
                        service_binders [type] = binder = service.OnBind (Kernel.Unpack (args [1]));
                    ((Action<object>) args [2]) (Kernel.ExportBinder (binder));
                    break;
                }
                case "broadcast":
                    Deliver (Kernel.Unpack (args [0]), (string []) args [1]);
                    break;
                }
            });
            return null;
        }

        static Service EnsureService (Type type)
        {
            Service service;
            if (!services.TryGetValue (type, out service)) {
                services [type] = service = (Service) Activator.CreateInstance (type);
                service.OnCreate ();
            }
            return service;
        }

        static void Deliver (Intent intent, string [] held)
        {
            List<BroadcastReceiver> targets;
            lock (receivers)
                targets = receivers.Where (r => r.Item2.HasAction (intent.Action) && (r.Item3 == null || held.Contains (r.Item3))).Select (r => r.Item1).ToList ();
            foreach (var receiver in targets)
                receiver.OnReceive (Application, intent);
            if (ProcessName != PackageName)
                return;
            foreach (var component in Components<IntentFilterAttribute> ()) {
                if (!typeof (BroadcastReceiver).IsAssignableFrom (component.Item1) || !component.Item2.Actions.Contains (intent.Action))
                    continue;
                // A manifest receiver gets the Application as its context, where Android hands it
                // a restricted context that refuses RegisterReceiver and BindService.
                var receiver = (BroadcastReceiver) Activator.CreateInstance (component.Item1);
                receiver.OnReceive (Application, intent);
            }
        }
    }
}
