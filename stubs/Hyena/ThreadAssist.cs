// Stand-in for Hyena.ThreadAssist: runs work on the main thread through the handler the app installs.
using System;
using System.Threading;

namespace Hyena
{
    public static class ThreadAssist
    {
        static Thread main_thread;

        public static Action<Action> ProxyToMainHandler;

        public static void InitializeMainThread ()
        {
            main_thread = Thread.CurrentThread;
        }

        static bool InMainThread {
            get { return main_thread == null || main_thread == Thread.CurrentThread; }
        }

        public static void ProxyToMain (Action handler)
        {
            var proxy = ProxyToMainHandler;
            if (InMainThread || proxy == null)
                handler ();
            else
                proxy (handler);
        }
    }
}
