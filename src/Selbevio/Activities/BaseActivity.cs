/*
 * Gives every screen the same lifecycle. OnCreate builds the action-bar helper and registers one
 * receiver for the finish and both deauthorization broadcasts. SetContentView wraps the layout
 * with the footer. OnResume records this activity as the foreground one, then checks for a
 * required update or a missing connection. OnPause clears that record only if it still points
 * here. OnDestroy releases what OnCreate and SetContentView created: the presenters subclasses put
 * in the list, the footer's presenter, the action bar and the receiver.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Selbevio.Modules;
using Selbevio.MobileCarrier.Subscription;
using Selbevio.Net;
using Selbevio.UI;
using Selbevio.UI.Android;
using Selbevio.UI.Views;
using Vernacular;

namespace Selbevio.Activities
{
    // What every screen of the app shares: its presenters, the action bar (or header) and the
    // now-playing footer, the foreground activity the dialogs show over, the options menu with
    // search, and leaving when the session ends, the app must update, or the service is needed offline.
    public abstract class BaseActivity : Activity, IHeaderedView
    {
        /// <summary>
        /// Subclasses add their presenters here so that OnDestroy disposes each of them and then
        /// clears the list.
        /// </summary>
        protected readonly List<IDisposable> presenters = new List<IDisposable> ();
        ActionBarHelper action_bar;
        /// <summary>
        /// Stays null in the player and until SetContentView runs, which is why SetFooterVisible
        /// and OnDestroy check it.
        /// </summary>
        NowPlayingFooterView footer;
        FinishReceiver finish_receiver;

        protected virtual bool AuthenticationRequired { get { return true; } }
        // All but the player, the queue and a screen opened for synced content.
        protected virtual bool InternetRequired {
            // The extra is read as a string and passed to Convert.ToBoolean, which gives false
            // when the extra is missing (null), so a screen opened without it needs the service; a
            // value other than true or false would throw FormatException.
            get { return !(this is IPlayerView || this is IQueueView) && !Convert.ToBoolean (Intent.GetStringExtra (NavigationManager.EXTRAS_SYNCED_ONLY)); }
        }

        public static bool SupportsActionBar { get { return ActionBarHelper.SupportsActionBar; } }

        public IHeaderView HeaderView { get { return action_bar.CurrentHeader; } }

        protected ISubscriptionHelper SubscriptionHelper {
            get { return ImplementationContainer<ISubscriptionHelper>.Implementation; }
        }

        protected override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            action_bar = new ActionBarHelper (this);
            finish_receiver = new FinishReceiver (this);
            // All three actions go to one receiver, which tells them apart by the intent's action.
            var filter = new IntentFilter (AndroidSession.ActionFinishActivity);
            filter.AddAction (AndroidSession.ActionFullDeauth);
            filter.AddAction (AndroidSession.ActionPartialDeauth);
            RegisterReceiver (finish_receiver, filter);
        }

        // The content, with the now-playing footer under it (but in the player itself).
        public override void SetContentView (int layoutResID)
        {
            // Inflating into a vertical LinearLayout lets the footer be appended beneath the
            // content as a sibling.
            var root = new LinearLayout (this) { Orientation = Orientation.Vertical };
            LayoutInflater.Inflate (layoutResID, root);
            if (!(this is IPlayerView)) {
                footer = new NowPlayingFooterView (this);
                root.AddView (footer);
            }
            base.SetContentView (root);
        }

        protected void SetFooterVisible (bool visible)
        {
            if (footer != null)
                footer.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }

        protected override void OnResume ()
        {
            base.OnResume ();
            // Recorded before the checks below, so a dialog they show has this activity as the
            // foreground one.
            Application.Instance.ForegroundActivity = this;
            Application.Instance.SetForeground (true);
            // A pending required update takes precedence and suppresses the network prompt; both
            // are checked again on every resume.
            if (AndroidUpdateMonitor.IsRequiredUpdateAvailable) {
                AndroidUpdateMonitor.ShowRequiredUpdateDialog ();
            } else if (InternetRequired && !Session.IsSelbevioServiceAccessible) {
                // Go Online only clears the manual-offline flag and leaves the activity open;
                // Cancel finishes it.
                DialogManager.Show (null, Catalog.GetString ("A network connection is needed. Go online?"), new Dictionary<DialogButtonType, DialogButtonAttributes> {
                    { DialogButtonType.OK, new DialogButtonAttributes { Title = Catalog.GetString ("Go Online"), Activated = (s, e) => Session.IsManuallyOffline = false } },
                    { DialogButtonType.Cancel, new DialogButtonAttributes { Title = Catalog.GetString ("Cancel"), Activated = (s, e) => Finish () } }
                }, false);
            }
        }

        protected override void OnPause ()
        {
            base.OnPause ();
            // Checked so that this pause does not clear a foreground activity that another
            // activity's OnResume has already set.
            if (Application.Instance.ForegroundActivity == this) {
                Application.Instance.ForegroundActivity = null;
                Application.Instance.SetForeground (false);
            }
        }

        protected override void OnDestroy ()
        {
            // Presenters are disposed first, then the footer's presenter, the action bar and the
            // receiver, with base.OnDestroy last.
            foreach (var presenter in presenters)
                presenter.Dispose ();
            presenters.Clear ();
            if (footer != null)
                footer.DisposePresenter ();
            action_bar.Dispose ();
            UnregisterReceiver (finish_receiver);
            base.OnDestroy ();
        }

        // Search, once signed in.
        public override bool OnCreateOptionsMenu (IMenu menu)
        {
            // Until the user is signed in the menu stays empty, but it is still handed to the
            // action bar helper, and true is returned.
            if (Session.IsAuthenticated)
                MenuInflater.Inflate (Resource.Menu.main, menu);
            action_bar.SetCurrentMenu (menu);
            return true;
        }

        public override bool OnOptionsItemSelected (IMenuItem item)
        {
            switch (item.ItemId) {
            case Android.Resource.Id.Home:
                // The home button returns to the springboard with a clear_top option for the
                // navigation.
                NavigationManager.Navigate (typeof (ISpringboardView), new Dictionary<string, string> { { "clear_top", "true" } });
                return true;
            case Resource.Id.menuitem_sync:
                NavigationManager.Navigate (typeof (ISyncManagerView));
                return true;
            case Resource.Id.menuitem_settings:
                NavigationManager.Navigate (typeof (ISettingsView));
                return true;
            }
            return base.OnOptionsItemSelected (item);
        }

        // An activity that needs the session leaves when it ends; every one leaves for a required update.
        class FinishReceiver : BroadcastReceiver
        {
            readonly BaseActivity activity;

            public FinishReceiver (BaseActivity activity)
            {
                this.activity = activity;
            }

            public override void OnReceive (Context context, Intent intent)
            {
                // The finish broadcast closes every activity; for the two deauthorization
                // broadcasts only activities whose AuthenticationRequired is true finish.
                if (intent.Action == AndroidSession.ActionFinishActivity || activity.AuthenticationRequired)
                    activity.Finish ();
            }
        }
    }
}
