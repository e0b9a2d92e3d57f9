/*
 * Decides which header the activity shows and exposes it as CurrentHeader. On API 11 and later,
 * when the activity yields an ActionBar, a private proxy maps the IHeaderView calls onto that
 * ActionBar; otherwise the layout's HeaderView, once assigned, is used. The proxy turns the title
 * and scope list into the ActionBar's list navigation, the header button into a menu item and
 * header modes into drawable levels. It raises HeaderButtonActivated and ScopeChanged for
 * subscribers. The helper requests window features, so it must be built before the activity sets
 * its content, and the proxy only gets its menu through SetCurrentMenu.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using Android.App;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.OS;
using Java.Lang;

using Hyena;
using Selbevio;
using Selbevio.UI.Views;
using Selbevio.UI.Presenters;

namespace Selbevio.UI.Android
{
    public class ActionBarHelper
    {
        const string TAG = "ActionBarHelper";

        class ActionBarProxy : Java.Lang.Object, IHeaderView, IMenuItemOnMenuItemClickListener, ActionBar.IOnNavigationListener
        {
            /// <summary>
            /// Fixed menu item id under which the header button is added, found, removed and
            /// recognised in OnMenuItemClick.
            /// </summary>
            const int HEADER_BUTTON_ID = 1;

            /// <summary>
            /// logo and background are drawables whose level carries the HeaderViewMode; HeaderMode
            /// reads the mode back from the background's level.
            /// </summary>
            Drawable logo;
            Drawable background;
            IMenu menu;
            HeaderPresenter presenter;
            ScopeAdapter scope_adapter;
            ScopeAction current_scope;
            /// <summary>
            /// Stored so that a button chosen before the menu exists can be applied when Menu is
            /// set.
            /// </summary>
            HeaderButton header_button;

            public Activity Activity { get; private set; }
            public string Title { get; private set; }

            public ScopeAction CurrentScope {
                get { return current_scope; }
                set { SetCurrentScope(value, true); }
            }

            /// <summary>
            /// updateActionBar is false when the change came from the navigation list itself, so
            /// the list is not selected again. ScopeChanged fires in both cases, but only when the
            /// scope actually changes. An action with no matching entry, such as None, selects
            /// nothing but still updates the title.
            /// </summary>
            void SetCurrentScope(ScopeAction action, bool updateActionBar)
            {
                if (current_scope == action)
                    return;

                current_scope = action;
                if (updateActionBar && scope_adapter != null) {
                    for (int i = 0; i < scope_adapter.Count; i++) {
                        if (scope_adapter.GetItem(i).Action == action) {
                            Activity.ActionBar.NavigationMode = ActionBarNavigationMode.List;
                            Activity.ActionBar.SetSelectedNavigationItem(i);
                            break;
                        }
                    }
                    UpdateTitle();
                }

                var handler = scope_changed;
                if (handler != null) {
                    handler(action);
                }
            }

            /// <summary>
            /// One entry in the scope drop-down; ToString supplies the text that the adapter's
            /// default drop-down rows show.
            /// </summary>
            private struct MenuEntry
            {
                public ScopeAction Action;
                public string Title;

                public MenuEntry (ScopeAction action, string title)
                {
                    Action = action;
                    Title = title;
                }

                public override string ToString ()
                {
                    return Title;
                }
            }

            class ScopeAdapter : ArrayAdapter<MenuEntry>
            {
                ActionBarProxy proxy;

                public ScopeAdapter(ActionBarProxy proxy) : base(proxy.Activity, global::Android.Resource.Layout.SimpleSpinnerDropDownItem)
                {
                    this.proxy = proxy;
                }

                /// <summary>
                /// The item id is the ScopeAction's integer value, which OnNavigationItemSelected
                /// casts back to a ScopeAction.
                /// </summary>
                public override long GetItemId (int position)
                {
                    return (int)GetItem (position).Action;
                }

                /// <summary>
                /// This is the collapsed navigation view: the first line is the page title and the
                /// second is the selected scope's name. A recycled view is reused only if it is a
                /// TwoLineListItem.
                /// </summary>
                public override View GetView (int position, View convertView, ViewGroup parent)
                {
                    var view = convertView as TwoLineListItem;
                    if (view == null) {
                        convertView = LayoutInflater.From(proxy.Activity).Inflate(Resource.Layout.SimpleDropdownItem, null);
                        view = convertView as TwoLineListItem;
                    }

                    view.Text1.Text = proxy.Title;
                    view.Text2.Text = GetItem (position).Title;
                    return view;
                }
            }

            public IMenu Menu {
                get { return menu; }
                set {
                    menu = value;
                    // Reapplies a header button that was set while no menu existed, since
                    // SetHeaderButton returns early without a menu.
                    if (menu != null) {
                        if (header_button != HeaderButton.None) {
                            SetHeaderButton(header_button);
                        }

                        // When the menu has a search item, its SearchView is bound to this
                        // activity's searchable configuration, so queries go through the platform
                        // search system.
                        var item = value.FindItem(Resource.Id.menu_search);
                        if (item != null) {
                            var manager = (SearchManager)Activity.GetSystemService(Context.SearchService);
                            var view = ((SearchView)item.ActionView);
                            view.SetSearchableInfo(manager.GetSearchableInfo(Activity.ComponentName));
                        }
                    }
                }
            }

            public ActionBarProxy(Activity activity)
            {
                Activity = activity;

                logo = Activity.Resources.GetDrawable(Resource.Drawable.stat_notify_player);
                background = Activity.Resources.GetDrawable(Resource.Drawable.actionbar_background);

                Activity.ActionBar.SetBackgroundDrawable(background);

                // The home button is enabled only for an authenticated session, and these two
                // calls are limited to API 14 and later.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.IceCreamSandwich) {
                    Activity.ActionBar.SetHomeButtonEnabled(Session.IsAuthenticated);
                    Activity.ActionBar.SetLogo(logo);
                }

                // The presenter is handed this proxy as its header view.
                presenter = new HeaderPresenter (this);
            }

            public HeaderViewMode HeaderMode {
                // Reads the mode back from the background level, which the setter keeps equal to
                // the logo level.
                get { return (HeaderViewMode)background.Level; }
                set {
                    logo.SetLevel ((int)value);
                    background.SetLevel ((int)value);

                    Activity.ActionBar.SetBackgroundDrawable(background);
                }
            }

            void UpdateTitle()
            {
                // With a scope active, the bar title is cleared and list navigation is shown; its
                // collapsed view (GetView) displays the title instead. Without a scope, the plain
                // title is shown. The logo is used only when there is no title.
                if (CurrentScope != ScopeAction.None) {
                    Activity.ActionBar.Title = null;
                    Activity.ActionBar.NavigationMode = ActionBarNavigationMode.List;
                } else {
                    Activity.ActionBar.Title = Title;
                    Activity.ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
                }
                Activity.ActionBar.SetDisplayUseLogoEnabled(Title == null);
            }

            public void SetTitle (string title)
            {
                Title = title;
                UpdateTitle ();
            }

            /// <summary>
            /// Replaces any earlier adapter with one entry per action, in the given order, titled
            /// by GetScopeTitle. Assigning CurrentScope then selects the matching list position and
            /// updates the title.
            /// </summary>
            public void RegisterScopeButton (IList<ScopeAction> actions, ScopeAction selected = ScopeAction.None)
            {
                scope_adapter = new ScopeAdapter(this);
                foreach (var action in actions) {
                    scope_adapter.Add (new MenuEntry(action, GetScopeTitle(action)));
                }
                Activity.ActionBar.SetListNavigationCallbacks(scope_adapter, this);
                CurrentScope = selected;
            }

            public void ResetScopeButton ()
            {
                // The scope is cleared while the adapter still exists, so the bar switches back to
                // standard mode with the plain title before the list callbacks are dropped.
                CurrentScope = ScopeAction.None;
                scope_adapter = null;
                Activity.ActionBar.SetListNavigationCallbacks(null, null);
            }

            public void SetHeaderButton (HeaderButton button)
            {
                header_button = button;
                // Without a menu the choice is only stored; the Menu setter applies it later.
                if (Menu == null) {
                    return;
                }

                int icon = -1;
                string label = null;

                switch (button) {
                    // None and Back both remove the menu item; an unknown value logs a warning and
                    // leaves any existing item unchanged.
                    case HeaderButton.None:
                    case HeaderButton.Back:
                        Menu.RemoveItem(HEADER_BUTTON_ID);
                        return;
                    case HeaderButton.Reload:
                        icon = Resource.Drawable.icon_refresh;
                        label = Vernacular.Catalog.GetString("Reload");
                        break;
                    case HeaderButton.PlayArtistRadio:
                        icon = Resource.Drawable.header_radio_button;
                        label = Vernacular.Catalog.GetString("Play Artist Radio");
                        break;
                    case HeaderButton.Cancel:
                        label = Vernacular.Catalog.GetString("Cancel");
                        break;
                    default:
                        Log.Warning(TAG, "Unknown Header Button: {0}", button);
                        return;
                }

                // The item is created once, with this proxy as its click listener; later calls
                // only change its title and icon.
                var item = Menu.FindItem(HEADER_BUTTON_ID);
                if (item == null) {
                    item = Menu.Add(0, HEADER_BUTTON_ID, 0, label);
                    item.SetOnMenuItemClickListener(this);
                } else {
                    item.SetTitle(label);
                }

                // If we have an icon, show it.  Otherwise, at least show the label.
                var show_as = ShowAsAction.IfRoom;
                if (icon != -1) {
                    item.SetIcon(icon);
                } else {
                    // Cancel has no icon, so it is shown with its text, and any icon left from an
                    // earlier button is cleared.
                    show_as |= ShowAsAction.WithText;
                    item.SetIcon((global::Android.Graphics.Drawables.Drawable)null);
                }
                item.SetShowAsAction(show_as);
            }

            /// <summary>
            /// The explicit add and remove accessors keep the delegates in private fields, so
            /// OnMenuItemClick and SetCurrentScope can copy and invoke them.
            /// </summary>
            EventHandler header_button_activated;
            public event EventHandler HeaderButtonActivated {
                add { header_button_activated += value; }
                remove { header_button_activated -= value; }
            }

            Action<ScopeAction> scope_changed;
            public event Action<ScopeAction> ScopeChanged {
                add { scope_changed += value; }
                remove { scope_changed -= value; }
            }

            public void DisposePresenter ()
            {
                presenter.Dispose ();
                presenter = null;
            }

            #region IMenuItemOnMenuItemClickListener implementation

            /// <summary>
            /// Only the header button id is handled, and only when something has subscribed;
            /// otherwise false lets normal menu handling continue.
            /// </summary>
            public bool OnMenuItemClick(IMenuItem item)
            {
                EventHandler handler = null;
                var item_id = item.ItemId;
                switch (item_id) {
                    case HEADER_BUTTON_ID: handler = header_button_activated; break;
                }

                if (handler != null) {
                    handler(item, EventArgs.Empty);
                    return true;
                }

                return false;
            }

            #endregion

            #region IOnNavigationListener implementation

            public bool OnNavigationItemSelected (int itemPosition, long itemId)
            {
                // itemId is the value from ScopeAdapter.GetItemId; passing false avoids selecting
                // again the list item that was just chosen.
                SetCurrentScope ((ScopeAction)(int)itemId, false);
                return true;
            }

            #endregion
        }

        /// <summary>
        /// Returns localised scope names from the Vernacular catalog; any action not listed, such
        /// as None, gives null.
        /// </summary>
        public static string GetScopeTitle(ScopeAction action)
        {
            switch (action) {
                case ScopeAction.AllTracks:
                    return Vernacular.Catalog.GetString("All Songs");
                case ScopeAction.AllPlaylists:
                    return Vernacular.Catalog.GetString("All Playlists");
                case ScopeAction.SyncedOnly:
                    return Vernacular.Catalog.GetString("Synced Only");
                case ScopeAction.You:
                    return Vernacular.Catalog.GetString("You");
                case ScopeAction.Network:
                    return Vernacular.Catalog.GetString("Your Network");
                case ScopeAction.Everyone:
                    return Vernacular.Catalog.GetString("Everyone");
                case ScopeAction.ThisWeek:
                    return Vernacular.Catalog.GetString("This Week");
                case ScopeAction.LastWeek:
                    return Vernacular.Catalog.GetString("Last Week");
                case ScopeAction.TwoWeeksAgo:
                    return Vernacular.Catalog.GetString("Two Weeks Ago");
                case ScopeAction.Albums:
                    return Vernacular.Catalog.GetString("Albums");
                case ScopeAction.Artists:
                    return Vernacular.Catalog.GetString("Artists");
                case ScopeAction.Tracks:
                    return Vernacular.Catalog.GetString("Songs");
                case ScopeAction.Playlists:
                    return Vernacular.Catalog.GetString("Playlists");
            }
            return null;
        }

        HeaderView header_view;
        public IHeaderView CurrentHeader { get; private set; }

        public HeaderView HeaderView {
            get { return header_view; }
            set {
                header_view = value;
                // When the ActionBar proxy is already the current header, the assigned view is
                // hidden and CurrentHeader is kept. In every other case, including before
                // Honeycomb or when no ActionBar was obtained, the view becomes the current
                // header.
                if (SupportsActionBar && CurrentHeader != null && !(CurrentHeader is HeaderView)) {
                    // If we should be showing the ActionBar instead, hide the header_view
                    if (header_view != null) {
                        header_view.Visibility = ViewStates.Gone;
                    }
                } else {
                    CurrentHeader = header_view;
                }
            }
        }

        public static bool SupportsActionBar {
            get {
                // Honeycomb is API level 11, the first level with the ActionBar.
                return Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb;
            }
        }

        public void SetCurrentMenu(IMenu menu)
        {
            // Only the ActionBar proxy uses a menu; when a HeaderView is the current header, the
            // menu is ignored.
            var proxy = CurrentHeader as ActionBarProxy;
            if (proxy != null) {
                proxy.Menu = menu;
            }
        }

        public ActionBarHelper(Activity activity)
        {
            // Window features must be requested before the activity sets its content. Without an
            // ActionBar, the title bar is removed so the layout header can take its place.
            if (!SupportsActionBar) {
                activity.RequestWindowFeature(WindowFeatures.NoTitle);
            } else {
                // Try to use the ActionBar
                activity.RequestWindowFeature(WindowFeatures.ActionBar);
                try {
                    if (activity.ActionBar != null) {
                        CurrentHeader = new ActionBarProxy(activity);
                    }
                } catch (Java.Lang.IllegalStateException e) {
                    // If the ActionBar cannot be obtained, CurrentHeader stays null, and the next
                    // HeaderView assignment makes the layout header current.
                    Log.Info(TAG, e, "Grabbing the action bar failed...");
                }
            }
        }

        public void Dispose()
        {
            if (CurrentHeader != null) {
                // When the HeaderView is itself the current header, it is disposed only once,
                // below.
                if (!object.ReferenceEquals (CurrentHeader, HeaderView)) {
                    CurrentHeader.DisposePresenter ();
                }
                CurrentHeader = null;
            }
            if (HeaderView != null) {
                HeaderView.DisposePresenter ();
                HeaderView.Dispose ();
            }
        }
    }
}
