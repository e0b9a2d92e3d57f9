// Stand-in for android.view.Window: an activity's content view and features.
using System;
using Android.App;

namespace Android.Views
{
    public enum WindowFeatures
    {
        NoTitle = 1,
        ActionBar = 8
    }

    [Flags]
    public enum SoftInput
    {
        StateAlwaysHidden = 3,
        AdjustResize = 16,
        AdjustPan = 32,
        AdjustNothing = 48
    }

    public class Window : Java.Lang.Object
    {
        readonly Activity activity;

        internal Window (Activity activity)
        {
            this.activity = activity;
            HasActionBar = true;
        }

        internal bool HasActionBar { get; private set; }

        // The activity's content, as the device shows it.
        internal View ContentView { get; private set; }

        internal void RequestFeature (WindowFeatures feature)
        {
            if (feature == WindowFeatures.NoTitle)
                HasActionBar = false;
        }

        internal void SetContentView (View view)
        {
            ContentView = view;
        }

        public View FindViewById (int id)
        {
            return ContentView == null ? null : ContentView.FindViewById (id);
        }
    }
}

namespace Android.Views
{
    // The window manager and its one display: the device's screen.
    public interface IWindowManager : Android.Runtime.IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    public sealed class Display : Java.Lang.Object
    {
        /// <summary>
        /// This stub fills nothing in outMetrics. Android writes the display's size and density
        /// into it.
        /// </summary>
        public void GetMetrics (Android.Util.DisplayMetrics outMetrics)
        {
        }
    }

    sealed class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display ();
    }
}
