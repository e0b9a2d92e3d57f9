/*
 * Turns a layout with a list and loading, empty, error and scroll-progress views into a list
 * screen driven from outside. OnCreate inflates ListLayout, finds the views and sets the Loading
 * state, and the State setter shows the one panel that matches. adapter_ItemActivated and
 * adapter_ItemActionActivated re-raise an adapter's item events with this activity as sender.
 * LoadActivated asks for data: Reload from the error panel's retry button, and More when the list
 * scrolls to its last item.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Selbevio.UI.Views;

namespace Selbevio.Activities
{
    // A screen that is a list: its layout's list, its adapter, the list's loading, empty and
    // error states, item events for the presenter, and the next page as the list scrolls to its end.
    public abstract class BaseListActivity<TModel, TView> : BaseContextMenuActivity, IListView<TModel>, AbsListView.IOnScrollListener
        where TView : View
    {
        View loading, empty, error, scroll_loading;
        TextView empty_primary, empty_secondary;
        /// <summary>
        /// Item count at which More was last raised. It is -1 before any request, so the first time
        /// the list reaches its end always raises More.
        /// </summary>
        int requested_count = -1;
        ListViewState state = ListViewState.Loading;

        protected virtual int ListLayout { get { return Resource.Layout.list; } }

        public AbsListView AdapterView { get; private set; }

        public BaseAdapter Adapter {
            // Null when the list's adapter is not a BaseAdapter, and OnScroll then asks for
            // nothing.
            get { return AdapterView.Adapter as BaseAdapter; }
            set { AdapterView.Adapter = value; }
        }

        protected override View ContextMenuView { get { return AdapterView; } }

        public event Action<object, int, TModel> ItemActivated;
        public event Action<object, int, TModel> ItemActionActivated;
        public event ListLoadHandler LoadActivated;

        protected override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);
            SetContentView (ListLayout);
            AdapterView = FindViewById<AbsListView> (Resource.Id.list);
            loading = FindViewById (Resource.Id.loading);
            // The empty and error panels are found as the parents of their primary text views, so
            // the layout must nest each text inside its panel.
            empty = FindViewById (Resource.Id.empty_primary).Parent as View;
            empty_primary = FindViewById<TextView> (Resource.Id.empty_primary);
            empty_secondary = FindViewById<TextView> (Resource.Id.empty_secondary);
            error = FindViewById (Resource.Id.error_primary).Parent as View;
            scroll_loading = FindViewById (Resource.Id.list_progress);
            FindViewById (Resource.Id.error_retry_button).Click += (sender, e) => RaiseLoadActivated (ListLoadType.Reload);
            AdapterView.SetOnScrollListener (this);
            // Set through the property rather than the field, so the panels' visibility matches
            // the state before any data arrives.
            State = ListViewState.Loading;
        }

        public ListViewState State {
            get { return state; }
            set {
                state = value;
                // A state other than Loading, Empty and Error hides all three panels.
                loading.Visibility = value == ListViewState.Loading ? ViewStates.Visible : ViewStates.Gone;
                empty.Visibility = value == ListViewState.Empty ? ViewStates.Visible : ViewStates.Gone;
                error.Visibility = value == ListViewState.Error ? ViewStates.Visible : ViewStates.Gone;
            }
        }

        public bool ShowScrollLoadingIndicator {
            get { return scroll_loading.Visibility == ViewStates.Visible; }
            set { scroll_loading.Visibility = value ? ViewStates.Visible : ViewStates.Gone; }
        }

        public void SetEmptyText (string primary, string secondary)
        {
            empty_primary.Text = primary;
            empty_secondary.Text = secondary;
        }

        protected void adapter_ItemActivated (object sender, int position, TModel item)
        {
            var handler = ItemActivated;
            if (handler != null)
                handler (this, position, item);
        }

        protected void adapter_ItemActionActivated (object sender, int position, TModel item)
        {
            var handler = ItemActionActivated;
            if (handler != null)
                handler (this, position, item);
        }

        protected void RaiseLoadActivated (ListLoadType type)
        {
            var handler = LoadActivated;
            if (handler != null)
                handler (this, type);
        }

        // A new list: the next scroll to its end asks for more again.
        protected void ResetScrollCount ()
        {
            // Without this, a reloaded list that comes back with the same item count as before
            // would never raise More.
            requested_count = -1;
        }

        public void OnScroll (AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
        {
            // With 20 items, 12 as the first visible and 8 visible, 12 + 8 = 20 reaches the end
            // and raises More once. Later scroll events at 20 items stop here until the count
            // changes.
            if (Adapter == null || totalItemCount == 0 || firstVisibleItem + visibleItemCount < totalItemCount || requested_count == totalItemCount)
                return;
            requested_count = totalItemCount;
            RaiseLoadActivated (ListLoadType.More);
        }
    }
}
