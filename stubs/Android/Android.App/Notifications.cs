// Stand-in for android.app's notifications and pending intents: the device prints the notifications
// the app posts, and a pending intent is the intent it will send.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Widget;

namespace Android.App
{
    [Flags]
    public enum NotificationFlags
    {
        OngoingEvent = 2,
        OnlyAlertOnce = 8,
    }

    public class Notification : Java.Lang.Object
    {
        public Notification (int icon, string tickerText)
        {
            Icon = icon;
            TickerText = tickerText;
        }

        public int Icon { get; set; }
        public string TickerText { get; set; }
        public NotificationFlags Flags { get; set; }
        public RemoteViews ContentView { get; set; }
        public PendingIntent ContentIntent { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void Notify (int id, Notification notification)
        {
            AndroidProcess.Notify (id, notification);
        }

        public void Cancel (int id)
        {
            AndroidProcess.Notify (id, null);
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        readonly string kind;
        readonly Intent intent;

        PendingIntent (string kind, Intent intent)
        {
            this.kind = kind;
            this.intent = new Intent (intent);
        }

        /// <summary>
        /// Here requestCode and flags are ignored, and each call makes a new pending intent around
        /// its own copy of the intent; Android can instead return, update or cancel an existing
        /// pending intent with a matching intent and request code.
        /// </summary>
        public static PendingIntent GetActivity (Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent ("activity", intent);
        }

        public static PendingIntent GetService (Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent ("service", intent);
        }

        public static PendingIntent GetBroadcast (Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent ("broadcast", intent);
        }

        // As it crosses into another process (with a widget's views): its kind and packed intent.
        internal object [] Pack ()
        {
            return new object [] { kind, Kernel.Pack (intent) };
        }

        // Sends the intent, from whichever process holds the packed form.
        internal static void Send (object [] packed)
        {
            var intent = Kernel.Unpack (packed [1]);
            var context = AndroidProcess.Application;
            switch ((string) packed [0]) {
            case "activity": context.StartActivity (intent); break;
            case "service": context.StartService (intent); break;
            default: context.SendBroadcast (intent); break;
            }
        }
    }
}
