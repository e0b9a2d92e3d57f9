/*
 * A click listener shared by list rows. Each row's Tag holds its adapter position, which is used
 * to fetch the item and pass the listener, the index and the item to the callback.
 */
using System;

using Android.Views;

using Java.Lang;

namespace Selbevio.UI.Android
{
    public class ListActivationListener<T> : Java.Lang.Object, View.IOnClickListener
    {
        private readonly global::Android.Widget.BaseAdapter<T> adapter;
        private readonly Action<object, int, T> action;

        public ListActivationListener (global::Android.Widget.BaseAdapter<T> adapter, Action<object, int, T> action)
        {
            this.adapter = adapter;
            this.action = action;
        }

        public virtual void OnClick(View view)
        {
            // Clicks are dropped for a null or disabled view, a view with no tag, or when no
            // action was supplied.
            if (view == null || view.Tag == null || action == null || !view.Enabled)
                return;

            int index = System.Convert.ToInt32(view.Tag);

            T item = adapter[index];
            action (this, index, item);
        }
    }
}
