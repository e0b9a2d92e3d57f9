// Stand-in for android.view.inputmethod: the soft keyboard, which the device does not show.
namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        NotAlways = 2
    }

    public enum ImeAction
    {
        Done = 6
    }

    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// Nothing is hidden here, while Android hides the soft keyboard.
        /// </summary>
        public bool HideSoftInputFromWindow (Android.OS.IBinder windowToken, HideSoftInputFlags flags)
        {
            return true;
        }
    }
}
