// Stand-in for android.content's BroadcastReceiver, IServiceConnection and dialog interfaces.
using System;

namespace Android.Content
{
    [AttributeUsage (AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Label { get; set; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive (Context context, Intent intent);
    }

    /// <summary>
    /// Android's ServiceConnection also has OnServiceDisconnected, which is not declared here.
    /// </summary>
    public interface IServiceConnection : Android.Runtime.IJavaObject
    {
        void OnServiceConnected (ComponentName name, Android.OS.IBinder service);
    }

    public interface IDialogInterface : Android.Runtime.IJavaObject
    {
    }

    public interface IDialogInterfaceOnCancelListener : Android.Runtime.IJavaObject
    {
        void OnCancel (IDialogInterface dialog);
    }

    public static class DialogInterface
    {
        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;
        public const int ButtonNeutral = -3;
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs (int which)
        {
            Which = which;
        }

        public int Which { get; private set; }
    }
}
