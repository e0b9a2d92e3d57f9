// The Selbevio web service stand-in as a program: dotnet run --project stubs/SelbevioServer -- PORT FOLDER
// (FOLDER keeps its catalog, its tokens, the mail it sends and the logs apps submit).
using System;
using System.Threading;

namespace SelbevioServer
{
    static class Program
    {
        static void Main (string [] args)
        {
            int port = args.Length > 0 ? Int32.Parse (args [0]) : 5050;
            var folder = args.Length > 1 ? args [1] : "service-data";
            using (var server = new Server (port, folder)) {
                server.Start ();
                Console.WriteLine ("Selbevio service stand-in at {0}", server.BaseUrl);
                Thread.Sleep (Timeout.Infinite);
            }
        }
    }
}
