// Stand-in for android.widget's adapters and adapter views: a list asks its adapter for the view of
// each item, with its header and footer views around them.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Database;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        long GetItemId (int position);
        View GetView (int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver (DataSetObserver observer);
        void UnregisterDataSetObserver (DataSetObserver observer);
    }

    public interface IListAdapter : IAdapter
    {
        bool IsEnabled (int position);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        readonly List<DataSetObserver> observers = new List<DataSetObserver> ();

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem (int position);
        public abstract long GetItemId (int position);
        public abstract View GetView (int position, View convertView, ViewGroup parent);

        public virtual int ViewTypeCount { get { return 1; } }
        public virtual int GetItemViewType (int position) { return 0; }
        public virtual bool IsEnabled (int position) { return true; }
        public virtual bool AreAllItemsEnabled () { return true; }

        public void RegisterDataSetObserver (DataSetObserver observer)
        {
            observers.Add (observer);
        }

        public void UnregisterDataSetObserver (DataSetObserver observer)
        {
            observers.Remove (observer);
        }

        public virtual void NotifyDataSetChanged ()
        {
            foreach (var observer in observers.ToArray ())
                observer.OnChanged ();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this [int position] { get; }

        public override Java.Lang.Object GetItem (int position)
        {
            return this [position] as Java.Lang.Object;
        }
    }

    public class ArrayAdapter<T> : BaseAdapter<T>
    {
        readonly Context context;
        readonly int resource;
        readonly List<T> items = new List<T> ();

        public ArrayAdapter (Context context, int textViewResourceId)
        {
            this.context = context;
            resource = textViewResourceId;
        }

        public override int Count { get { return items.Count; } }
        public override T this [int position] { get { return items [position]; } }

        public new T GetItem (int position)
        {
            return items [position];
        }

        public override long GetItemId (int position)
        {
            return position;
        }

        public void Add (T item)
        {
            items.Add (item);
            NotifyDataSetChanged ();
        }

        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            // This stub ignores the layout resource given to the constructor and makes or reuses a
            // bare TextView. Android inflates that layout and sets the text of its TextView.
            var view = convertView as TextView ?? new TextView (context);
            view.Text = items [position] == null ? "" : items [position].ToString ();
            return view;
        }
    }

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs (AdapterView parent, View view, int position, long id)
        {
            Parent = parent;
            View = view;
            Position = position;
            Id = id;
        }

        public AdapterView Parent { get; private set; }
        public View View { get; private set; }
        public int Position { get; private set; }
        public long Id { get; private set; }
    }

    public abstract class AdapterView : ViewGroup
    {
        public class ItemLongClickEventArgs : ItemEventArgs
        {
            public ItemLongClickEventArgs (bool handled, AdapterView parent, View view, int position, long id)
                : base (parent, view, position, id)
            {
                Handled = handled;
            }

            public bool Handled { get; set; }
        }

        // What the context menu of an adapter view's item is about.
        public class AdapterContextMenuInfo : Java.Lang.Object, IContextMenuContextMenuInfo
        {
            public AdapterContextMenuInfo (View targetView, int position, long id)
            {
                TargetView = targetView;
                Position = position;
                Id = id;
            }

            public View TargetView { get; private set; }
            public int Position { get; private set; }
            public long Id { get; private set; }
        }

        protected AdapterView (Context context) : base (context) { }
        protected AdapterView (Context context, IAttributeSet attrs) : base (context, attrs) { }

        public event EventHandler<ItemEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        /// <summary>
        /// In this stub these positions are fixed so that every item counts as on screen. Android
        /// reports the positions of the rows actually shown.
        /// </summary>
        public int FirstVisiblePosition { get { return 0; } }
        public int LastVisiblePosition { get { return Math.Max (0, ItemCount - 1); } }

        internal abstract int ItemCount { get; }
        internal abstract View ItemView (int position);
        internal abstract long ItemId (int position);
        internal abstract bool ItemEnabled (int position);

        /// <summary>
        /// Does nothing in this stub. Android selects the position and scrolls the list to it.
        /// </summary>
        public virtual void SetSelection (int position)
        {
        }

        public bool PerformItemClick (View view, int position, long id)
        {
            var handler = ItemClick;
            if (handler == null)
                return false;
            handler (this, new ItemEventArgs (this, view, position, id));
            return true;
        }

        internal bool PerformItemLongClick (View view, int position, long id)
        {
            var handler = ItemLongClick;
            if (handler == null)
                return false;
            var args = new ItemLongClickEventArgs (true, this, view, position, id);
            handler (this, args);
            return args.Handled;
        }
    }

    public enum ScrollState
    {
        Idle = 0,
    }

    public abstract class AbsListView : AdapterView
    {
        public interface IOnScrollListener : IJavaObject
        {
            void OnScroll (AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount);
        }

        sealed class Observer : DataSetObserver
        {
            readonly AbsListView list;

            public Observer (AbsListView list)
            {
                this.list = list;
            }

            public override void OnChanged ()
            {
                list.NotifyScroll ();
            }
        }

        IListAdapter adapter;
        IOnScrollListener scroll_listener;
        readonly Observer observer;

        protected AbsListView (Context context) : base (context)
        {
            observer = new Observer (this);
        }

        protected AbsListView (Context context, IAttributeSet attrs) : base (context, attrs)
        {
            observer = new Observer (this);
        }

        public Android.Graphics.Color CacheColorHint { get; set; }
        public bool FastScrollEnabled { get; set; }

        public virtual IListAdapter Adapter {
            get { return adapter; }
            set {
                if (adapter != null)
                    adapter.UnregisterDataSetObserver (observer);
                adapter = value;
                if (adapter != null)
                    adapter.RegisterDataSetObserver (observer);
                NotifyScroll ();
            }
        }

        public void SetOnScrollListener (IOnScrollListener l)
        {
            scroll_listener = l;
            NotifyScroll ();
        }

        // The device shows every item, so the list is always scrolled to its end.
        void NotifyScroll ()
        {
            if (scroll_listener != null)
                scroll_listener.OnScroll (this, 0, ItemCount, ItemCount);
        }

        internal override int ItemCount {
            get { return adapter == null ? 0 : adapter.Count; }
        }

        internal override View ItemView (int position)
        {
            // This stub always passes null as convertView, so the adapter builds a new view on
            // each call. Android hands back recycled rows.
            return adapter.GetView (position, null, this);
        }

        internal override long ItemId (int position)
        {
            return adapter.GetItemId (position);
        }

        internal override bool ItemEnabled (int position)
        {
            return adapter.IsEnabled (position);
        }
    }

    public class ListView : AbsListView
    {
        readonly List<View> headers = new List<View> ();
        readonly List<View> footers = new List<View> ();

        public ListView (Context context) : base (context) { }
        public ListView (Context context, IAttributeSet attrs) : base (context, attrs) { }

        public int HeaderViewsCount { get { return headers.Count; } }
        public int FooterViewsCount { get { return footers.Count; } }

        public void AddHeaderView (View v)
        {
            // In this stub headers and footers are kept apart from the adapter, and Adapter
            // returns the adapter exactly as it was set. Android wraps the adapter in a
            // HeaderViewListAdapter once headers or footers are added.
            headers.Add (v);
            v.Parent = this;
        }

        public void AddFooterView (View v)
        {
            footers.Add (v);
            v.Parent = this;
        }

        public bool RemoveFooterView (View v)
        {
            v.Parent = null;
            return footers.Remove (v);
        }

        internal override int ItemCount {
            get { return headers.Count + base.ItemCount + footers.Count; }
        }

        internal override View ItemView (int position)
        {
            if (position < headers.Count)
                return headers [position];
            position -= headers.Count;
            if (position < base.ItemCount)
                return base.ItemView (position);
            return footers [position - base.ItemCount];
        }

        internal override long ItemId (int position)
        {
            position -= headers.Count;
            return position >= 0 && position < base.ItemCount ? base.ItemId (position) : -1;
        }

        internal override bool ItemEnabled (int position)
        {
            position -= headers.Count;
            return position < 0 || position >= base.ItemCount || base.ItemEnabled (position);
        }

        internal override View FindViewTraversal (int id)
        {
            var found = base.FindViewTraversal (id);
            if (found != null)
                return found;
            foreach (var view in headers)
                if ((found = view.FindViewTraversal (id)) != null)
                    return found;
            foreach (var view in footers)
                if ((found = view.FindViewTraversal (id)) != null)
                    return found;
            return null;
        }
    }

    public class GridView : AbsListView
    {
        public GridView (Context context) : base (context) { }
        public GridView (Context context, IAttributeSet attrs) : base (context, attrs) { }

        public int NumColumns { get; set; }
    }
}

namespace Android.Database
{
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged () { }
    }
}
