// Part of the Android stand-in: the device as its host program and the tests hold it. It boots the
// app's main process, hands it commands, waits until every process is idle and reads the screen.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace Android.Runtime
{
    public sealed class Device
    {
        readonly ConcurrentDictionary<string, Tuple<int, object>> registry;
        readonly Func<string, object [], object> main;

        Device (ConcurrentDictionary<string, Tuple<int, object>> registry)
        {
            this.registry = registry;
            main = (Func<string, object [], object>) registry.First (p => !p.Key.StartsWith (":")).Value.Item2;
        }

        // Starts the app (its assembly at appPath) with its data under dataRoot, as a launcher tap does.
        public static Device Boot (string appPath, string dataRoot)
        {
            var device = new Device (Kernel.Boot (appPath, dataRoot));
            device.Run ("launch");
            return device;
        }

        // Runs one command and returns the screen that follows it.
        public string Run (string command)
        {
            var words = command.Trim ().Split (' ');
            var answer = (string) main ("command", new object [] { command });
            if (words [0] == "wait")
                Thread.Sleep (TimeSpan.FromSeconds (Double.Parse (words [1], System.Globalization.CultureInfo.InvariantCulture)));
            WaitIdle ();
            var screen = (string) main ("screen", new object [] { words [0] == "widget" });
            return answer == null ? screen : answer + Environment.NewLine + screen;
        }

        // Posted work and network callbacks run out, within a time limit.
        void WaitIdle ()
        {
            var clock = Stopwatch.StartNew ();
            while (clock.Elapsed < TimeSpan.FromSeconds (15)) {
                if (registry.Where (p => !p.Key.StartsWith (":")).ToList ()
                        .All (p => (bool) ((Func<string, object [], object>) p.Value.Item2) ("idle", new object [] { 250L })))
                    return;
                Thread.Sleep (20);
            }
        }
    }
}
