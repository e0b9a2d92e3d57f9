// The device: starts the app as a launcher tap, then reads one command a line from stdin and prints
// the screen after each (see README.md for the commands).
using System;
using System.IO;
using Android.Runtime;

namespace Android.Host
{
    static class Program
    {
        static int Main (string [] args)
        {
            var data = args.Length > 0 ? args [0] : Path.Combine (Directory.GetCurrentDirectory (), "device-data");
            Directory.CreateDirectory (data);
            var app = Path.Combine (AppContext.BaseDirectory, "Selbevio.dll");
            var device = Device.Boot (app, data);
            Console.WriteLine (device.Run ("screen"));
            string line;
            while ((line = Console.ReadLine ()) != null) {
                line = line.Trim ();
                if (line == "quit")
                    break;
                if (line.Length == 0)
                    continue;
                Console.WriteLine ("> " + line);
                Console.WriteLine (device.Run (line));
            }
            return 0;
        }
    }
}
