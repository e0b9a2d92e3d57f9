/*
 * Holds a ListModel for an Android list view and redraws it when the list is replaced. It also
 * redraws when the collection of the user signed in at construction time changes, and then reports
 * that change to its own subscribers. OnDestroy must be called to drop that subscription.
 */
using System;
using Android.Content;
using Android.Views;
using Selbevio.Data;
using Selbevio.Data.Models;

namespace Selbevio.UI.Android.Adapters
{
    // An adapter over a list model; it shows the list again whenever the user's collection changes.
    public abstract class BaseListModelAdapter<TModel, TView> : BaseListAdapter<TModel, TView>
        where TView : View
    {
        ListModel<TModel> list;
        /// <summary>
        /// Captured once at construction; a later change of user does not move the subscription.
        /// </summary>
        readonly Collection collection;

        protected BaseListModelAdapter (Context context, ListModel<TModel> list) : base (context)
        {
            this.list = list;
            var user = Session.CurrentUser;
            // With no signed-in user there is no collection, so collection changes never refresh
            // this adapter.
            collection = user == null ? null : user.Collection;
            if (collection != null)
                collection.CollectionChanged += OnCollectionChanged;
        }

        public event Action<object, ListModel<TModel>> CollectionChanged;

        /// <summary>
        /// A null list shows as empty rather than throwing.
        /// </summary>
        public override int Count { get { return list == null ? 0 : list.Count; } }

        /// <summary>
        /// Positions at or past Count give the type's default, null for models, instead of
        /// throwing.
        /// </summary>
        public override TModel this [int position] {
            get { return position < Count ? list [position] : default (TModel); }
        }

        public void UpdateList (ListModel<TModel> list)
        {
            // Replaces the list and redraws; the view reads from the new list from here on.
            this.list = list;
            NotifyDataSetChanged ();
        }

        // The list model already holds the added range; the view only shows it.
        public void AddRangeToList (ListModel<TModel> range)
        {
            NotifyDataSetChanged ();
        }

        void OnCollectionChanged (object sender, EventArgs e)
        {
            // Redraws before raising the event, so subscribers see an up-to-date view and get the
            // list currently shown.
            NotifyDataSetChanged ();
            var handler = CollectionChanged;
            if (handler != null)
                handler (this, list);
        }

        public override void OnDestroy ()
        {
            // Unsubscribes from the same collection captured at construction, so the adapter is
            // not kept alive by it.
            if (collection != null)
                collection.CollectionChanged -= OnCollectionChanged;
            base.OnDestroy ();
        }
    }
}
