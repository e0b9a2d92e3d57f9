// Stand-in for android.app.Application and Service.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public class Application : ContextWrapper
    {
        public Application (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }

        public static Context Context {
            get { return AndroidProcess.Application; }
        }

        public virtual void OnCreate ()
        {
        }

        public virtual void OnTerminate ()
        {
        }
    }

    /// <summary>
    /// Only Sticky is defined here, while Android's start results also include NotSticky,
    /// RedeliverIntent and StickyCompatibility.
    /// </summary>
    public enum StartCommandResult
    {
        Sticky = 1,
    }

    [Flags]
    public enum StartCommandFlags
    {
    }

    public abstract class Service : ContextWrapper
    {
        public virtual void OnCreate ()
        {
        }

        public virtual StartCommandResult OnStartCommand (Intent intent, StartCommandFlags flags, int startId)
        {
            return StartCommandResult.Sticky;
        }

        public abstract IBinder OnBind (Intent intent);

        public virtual void OnDestroy ()
        {
        }
    }
}
