using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Android.Runtime;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

namespace Selbevio.Tests
{
    // A device running the app against its own service stand-in, each with fresh data.
    public sealed class Phone : IDisposable
    {
        /// <summary>
        /// Restart swaps in a new server, so callers should read this property again after a
        /// restart rather than keep the old instance.
        /// </summary>
        public SelbevioServer.Server Server { get; private set; }
        public readonly string DataRoot, ServiceFolder;
        Device device;

        // Each test's device keeps its threads (the app's proxy waits on a pool thread), so the
        // pool of this one process that hosts them all starts large enough for every one.
        static Phone ()
        {
            ThreadPool.SetMinThreads (256, 256);
        }

        public Phone (bool boot = true)
        {
            // Every phone gets its own folder under the temp path, so no test sees another's
            // service files, mail or app data.
            DataRoot = Path.Combine (Path.GetTempPath (), "selbevio-tests", Guid.NewGuid ().ToString ("N"));
            ServiceFolder = Path.Combine (DataRoot, "service");
            Server = new SelbevioServer.Server (FreePort (), ServiceFolder);
            Server.Start ();
            // The variable is process-wide. The assembly attribute runs one test at a time, so
            // each phone's URL stays in place while its test runs.
            Environment.SetEnvironmentVariable ("SELBEVIO_SERVICE_URL", Server.BaseUrl);
            if (boot)
                Boot ();
        }

        public string Screen { get; private set; }

        public void Boot ()
        {
            device = Device.Boot (Path.Combine (AppContext.BaseDirectory, "Selbevio.dll"), DataRoot);
            // A first look at the screen means Screen is never null when WaitFor or a test reads
            // it after Boot.
            Run ("screen");
        }

        // A second start of the service and the device, with the first one's data.
        public void Restart ()
        {
            Server.Dispose ();
            // The new server takes the old one's port, so the URL already in the environment
            // variable still reaches it.
            Server = new SelbevioServer.Server (new Uri (Server.BaseUrl).Port, ServiceFolder);
            Server.Start ();
            Boot ();
        }

        // A new start with the service's catalog changed: the text find replaced in its data.
        public void RestartWithCatalog (string find, string replacement)
        {
            var catalog = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "data", "catalog.json"));
            // The change goes into the service folder's own catalog, which the restarted server
            // reads.
            File.WriteAllText (Path.Combine (ServiceFolder, "catalog.json"), catalog.Replace (find, replacement));
            Restart ();
        }

        // Posts an action to the app's main thread, as the app's own code does.
        public void PostToApp (Action action)
        {
            // Every booted device loads its app into a context of the same name, so the one whose
            // process DataRoot is this phone's is picked. Single throws if none or several match.
            var app = System.Runtime.Loader.AssemblyLoadContext.All.Where (c => c.Name == "com.selbevio.android").Select (c => c.Assemblies.ToList ())
                .Single (a => DataRoot.Equals (a.Single (x => x.GetName ().Name == "Mono.Android").GetType ("Android.Runtime.AndroidProcess").GetProperty ("DataRoot").GetValue (null)));
            app.Single (x => x.GetName ().Name == "Hyena").GetType ("Hyena.ThreadAssist").GetMethod ("ProxyToMain").Invoke (null, new object [] { action });
        }

        static int FreePort ()
        {
            // Port zero lets the system choose an unused port, which is freed again for the server
            // to bind.
            var listener = new TcpListener (IPAddress.Loopback, 0);
            listener.Start ();
            int port = ((IPEndPoint) listener.LocalEndpoint).Port;
            listener.Stop ();
            return port;
        }

        public string Run (params string [] commands)
        {
            foreach (var command in commands)
                Screen = device.Run (command);
            return Screen;
        }

        // Looks at the screen again until it shows the text (the service answers in its own time).
        public string WaitFor (string text, int seconds = 10)
        {
            var clock = Stopwatch.StartNew ();
            // The last screen is checked before asking for a new one. After the time runs out, the
            // loop stops and the assert below reports the screen as last seen.
            while (!Screen.Contains (text) && !Run ("screen").Contains (text) && clock.Elapsed.TotalSeconds < seconds)
                Thread.Sleep (100);
            Assert.True (Screen.Contains (text), "Not on the screen: " + text + "\n" + Screen);
            return Screen;
        }

        public void SignIn (string email = "ana@example.com", string password = "secret1")
        {
            Run ("tap sign_in_button", "type signin_email " + email, "type signin_password " + password, "tap signin_button");
            WaitFor ("dialog: Terms of Service");
            Run ("dialog Accept");
            WaitFor ("activity SpringboardActivity");
        }

        public void Dispose ()
        {
            Server.Dispose ();
            // A folder that cannot be deleted is left behind rather than failing a test that has
            // already passed.
            try {
                Directory.Delete (DataRoot, true);
            } catch (IOException) {
            }
        }
    }
}
