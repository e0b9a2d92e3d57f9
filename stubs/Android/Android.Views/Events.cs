// Stand-in for android.view's input events: the device's touches and keys.
namespace Android.Views
{
    /// <summary>
    /// Touch and key events here carry only an action and a key code, unlike Android's richer
    /// events.
    /// </summary>
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Cancel = 3
    }

    public sealed class MotionEvent : Java.Lang.Object
    {
        internal MotionEvent (MotionEventActions action)
        {
            Action = action;
        }

        public MotionEventActions Action { get; private set; }
    }

    public enum KeyEventActions
    {
        Down = 0,
        Up = 1
    }

    public enum Keycode
    {
        Headsethook = 79,
        MediaPlayPause = 85,
        MediaStop = 86,
        MediaNext = 87,
        MediaPrevious = 88,
        MediaPlay = 126,
        MediaPause = 127
    }

    public sealed class KeyEvent : Java.Lang.Object
    {
        public KeyEvent (KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; private set; }
        public Keycode KeyCode { get; private set; }
    }
}
