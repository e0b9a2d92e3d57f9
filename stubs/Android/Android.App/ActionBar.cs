// Stand-in for android.app.ActionBar (SDK level 16): its title, logo, background and list navigation,
// which the device prints above the activity.
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Widget;

namespace Android.App
{
    public enum ActionBarNavigationMode
    {
        Standard = 0,
        List = 1,
    }

    public class ActionBar : Java.Lang.Object
    {
        public interface IOnNavigationListener : IJavaObject
        {
            bool OnNavigationItemSelected (int itemPosition, long itemId);
        }

        readonly Activity activity;
        string title;
        bool title_set;

        internal ActionBar (Activity activity)
        {
            this.activity = activity;
        }

        public string Title {
            get { return title_set ? title : activity.Title; }
            set { title = value; title_set = true; }
        }

        public ActionBarNavigationMode NavigationMode { get; set; }
        internal IListAdapter NavigationAdapter { get; private set; }
        internal IOnNavigationListener NavigationListener { get; private set; }
        internal int SelectedNavigationIndex { get; private set; }
        internal Drawable Logo { get; private set; }
        internal bool HomeButtonEnabled { get; private set; }

        /// <summary>
        /// The background is ignored in this stub, where Android draws it behind the bar.
        /// </summary>
        public void SetBackgroundDrawable (Drawable d) { }
        public void SetHomeButtonEnabled (bool enabled) { HomeButtonEnabled = enabled; }
        public void SetLogo (Drawable logo) { Logo = logo; }
        /// <summary>
        /// Ignored in this stub; on Android it decides whether the logo shows in place of the icon.
        /// </summary>
        public void SetDisplayUseLogoEnabled (bool useLogo) { }

        public void SetListNavigationCallbacks (IListAdapter adapter, IOnNavigationListener callback)
        {
            NavigationAdapter = adapter;
            NavigationListener = callback;
        }

        public void SetSelectedNavigationItem (int position)
        {
            SelectedNavigationIndex = position;
        }

        // The device's choice in the navigation list.
        internal void SelectNavigationItem (int position)
        {
            SelectedNavigationIndex = position;
            if (NavigationListener != null)
                NavigationListener.OnNavigationItemSelected (position, NavigationAdapter.GetItemId (position));
        }
    }
}
