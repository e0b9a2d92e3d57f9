// Part of the Android stand-in: what joins the app's processes. Each process is the app loaded in a load
// context of its own; the device's registry, which all of them share, holds only framework types: each
// process's entry point, a delegate.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Android.Content;
using Android.OS;

namespace Android.Runtime
{
    static class Kernel
    {
        // The device's registry, shared by its processes: name -> (pid, entry); ":app" -> (0, app path and data root); other keys
        // that start with ":" hold what the device shows and its state: ":widget", ":notification:ID", ":toast", ":sim", ":wifi-off".
        static ConcurrentDictionary<string, Tuple<int, object>> registry;

        // Starts the app's main process in a load context of its own; returns the device's registry.
        public static ConcurrentDictionary<string, Tuple<int, object>> Boot (string appPath, string dataRoot)
        {
            var device = new ConcurrentDictionary<string, Tuple<int, object>> ();
            device [":app"] = Tuple.Create (0, (object) new [] { appPath, dataRoot });
            if (!String.IsNullOrEmpty (System.Environment.GetEnvironmentVariable ("DEVICE_SIM")))
                device [":sim"] = Tuple.Create (0, (object) System.Environment.GetEnvironmentVariable ("DEVICE_SIM"));
            var manifest = System.Xml.Linq.XDocument.Load (Path.Combine (Path.GetDirectoryName (appPath), "Properties", "AndroidManifest.xml"));
            StartProcess (device, (string) manifest.Root.Attribute ("package"));
            return device;
        }

        public static void Attach (ConcurrentDictionary<string, Tuple<int, object>> device)
        {
            registry = device;
        }

        public static void Register (string processName, int pid, Func<string, object [], object> entry)
        {
            registry [processName] = Tuple.Create (pid, (object) entry);
        }

        public static IEnumerable<Tuple<string, int>> Processes {
            get { return registry.Where (p => !p.Key.StartsWith (":")).Select (p => Tuple.Create (p.Key, p.Value.Item1)); }
        }

        public static void SetDeviceData (string key, object value)
        {
            if (value == null) {
                Tuple<int, object> old;
                registry.TryRemove (":" + key, out old);
            } else {
                registry [":" + key] = Tuple.Create (0, value);
            }
        }

        public static object GetDeviceData (string key)
        {
            Tuple<int, object> value;
            return registry.TryGetValue (":" + key, out value) ? value.Item2 : null;
        }

        public static IEnumerable<KeyValuePair<string, object>> DeviceData (string prefix)
        {
            return registry.Where (p => p.Key.StartsWith (":" + prefix)).OrderBy (p => p.Key)
                .Select (p => new KeyValuePair<string, object> (p.Key.Substring (prefix.Length + 1), p.Value.Item2)).ToList ();
        }

        // Toasts and crashes wait in queues until the device prints them.
        public static void Enqueue (string key, string text)
        {
            ((ConcurrentQueue<string>) registry.GetOrAdd (":" + key, _ => Tuple.Create (0, (object) new ConcurrentQueue<string> ())).Item2).Enqueue (text);
        }

        public static object Send (string processName, string what, params object [] args)
        {
            return Entry (processName) (what, args);
        }

        public static void Broadcast (object packedIntent, string [] senderPermissions)
        {
            foreach (var name in registry.Keys.Where (k => !k.StartsWith (":")).ToList ())
                Send (name, "broadcast", packedIntent, senderPermissions);
        }

        static Func<string, object [], object> Entry (string processName)
        {
            Tuple<int, object> process;
            if (registry.TryGetValue (processName, out process))
                return (Func<string, object [], object>) process.Item2;
            lock (registry) {
                if (!registry.TryGetValue (processName, out process)) {
                    StartProcess (registry, processName);
                    process = registry [processName];
                }
            }
            return (Func<string, object [], object>) process.Item2;
        }

        // A second process: the app loaded again in a load context of its own, with its own statics.
        static void StartProcess (ConcurrentDictionary<string, Tuple<int, object>> device, string processName)
        {
            var app = (string []) device [":app"].Item2;
            var context = new ProcessLoadContext (Path.GetDirectoryName (app [0]), processName);
            var app_assembly = context.LoadFromAssemblyName (AssemblyName.GetAssemblyName (app [0]));
            var platform = context.LoadFromAssemblyName (typeof (Kernel).Assembly.GetName ());
            platform.GetType (typeof (AndroidProcess).FullName)
                .GetMethod ("Start", BindingFlags.Public | BindingFlags.Static)
                .Invoke (null, new object [] { app_assembly, processName, System.Environment.ProcessId + device.Count, device });
        }

        sealed class ProcessLoadContext : AssemblyLoadContext
        {
            readonly string folder;

            public ProcessLoadContext (string folder, string name) : base (name)
            {
                this.folder = folder;
            }

            protected override Assembly Load (AssemblyName name)
            {
                var path = Path.Combine (folder, name.Name + ".dll");
                return File.Exists (path) ? LoadFromAssemblyPath (path) : null;
            }
        }

        // An intent as it crosses: plain values, and the intent itself for its own process.
        public static object Pack (Intent intent)
        {
            return new object [] {
                intent.Action, intent.DataString, intent.Component == null ? null : intent.Component.ClassName,
                intent.Extras == null ? null : new Dictionary<string, object> (intent.Extras.Values), intent
            };
        }

        public static Intent Unpack (object packed)
        {
            var values = (object []) packed;
            if (values [4] is Intent)
                return (Intent) values [4];
            var intent = new Intent ((string) values [0]);
            if (values [1] != null)
                intent.Data = Android.Net.Uri.Parse ((string) values [1]);
            if (values [2] != null)
                intent.Component = new ComponentName (AndroidProcess.PackageName, (string) values [2]);
            if (values [3] != null)
                foreach (var pair in (Dictionary<string, object>) values [3])
                    if (pair.Value is string || pair.Value is ValueType)
                        intent.Put (pair.Key, pair.Value);
            return intent;
        }

        // A bound service's binder as it crosses: a messenger's port, else the binder itself.
        public static object ExportBinder (IBinder binder)
        {
            var messenger = binder as MessengerBinder;
            return messenger != null ? (object) messenger.Messenger.Port : binder;
        }

        public static IBinder ImportBinder (object exported)
        {
            var port = exported as Action<object []>;
            return port != null ? Messenger.FromPort (port).Binder : (IBinder) exported;
        }
    }
}
