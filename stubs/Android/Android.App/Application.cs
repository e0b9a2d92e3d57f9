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

    public enum StartCommandResult
    {
        StickyCompatibility = 0,
        Sticky = 1,
        NotSticky = 2,
        RedeliverIntent = 3
    }

    [Flags]
    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2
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

        public void StopSelf ()
        {
            StopService (new Intent (this, GetType ()));
        }

        int foreground_id;

        public void StartForeground (int id, Notification notification)
        {
            foreground_id = id;
            ((NotificationManager) GetSystemService (NotificationService)).Notify (id, notification);
        }

        public void StopForeground (bool removeNotification)
        {
            if (removeNotification)
                ((NotificationManager) GetSystemService (NotificationService)).Cancel (foreground_id);
        }
    }
}
