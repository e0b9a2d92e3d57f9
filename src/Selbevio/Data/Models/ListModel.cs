/*
 * Wraps a List<T> and keeps TotalCount beside it, the size of the whole list, which can exceed
 * what is loaded. Adding past the total raises it to the loaded count, and removing or inserting
 * moves it by one. Only AddRange raises RangeAdded, so pages must arrive through it for listeners
 * to hear of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Selbevio.Data.Models
{
    // A list the service hands out a page at a time: what has been loaded so far, and how many
    // items the whole list holds.
    public class ListModel<T> : IList<T>, ICollection
    {
        readonly List<T> items = new List<T> ();

        public ListModel ()
        {
        }

        /// <summary>
        /// Built from a complete sequence, so the total equals the number of items given and the
        /// list counts as loaded.
        /// </summary>
        public ListModel (IEnumerable<T> items)
        {
            this.items.AddRange (items);
            TotalCount = this.items.Count;
            IsLoaded = true;
        }

        public bool IsLoaded { get; set; }

        // The number of items in the whole list, loaded or not.
        public long TotalCount { get; set; }

        /// <summary>
        /// For example, 50 loaded of a total of 120 gives true; once all 120 are loaded it is
        /// false.
        /// </summary>
        public bool HasMore { get { return items.Count < TotalCount; } }

        // Raised with the first index and count of items added at the end.
        public event Action<int, int> RangeAdded;

        public T this [int index] {
            get { return items [index]; }
            set { items [index] = value; }
        }

        public int Count { get { return items.Count; } }

        public void Add (T item)
        {
            items.Add (item);
            // Keeps TotalCount from falling below the number of items loaded.
            if (TotalCount < items.Count)
                TotalCount = items.Count;
        }

        public void AddRange (IEnumerable<T> range)
        {
            int start = items.Count;
            foreach (var item in range)
                Add (item);
            var handler = RangeAdded;
            // An empty range raises nothing; with 20 items loaded, a page of 20 raises
            // RangeAdded(20, 20).
            if (handler != null && items.Count > start)
                handler (start, items.Count - start);
        }

        public bool Remove (T item)
        {
            if (!items.Remove (item))
                return false;
            // The total drops only when an item was actually removed.
            TotalCount--;
            return true;
        }

        public void RemoveAt (int index)
        {
            items.RemoveAt (index);
            TotalCount--;
        }

        public void Insert (int index, T item) { items.Insert (index, item); TotalCount++; }
        public void Clear () { items.Clear (); TotalCount = 0; }
        public int IndexOf (T item) { return items.IndexOf (item); }
        public bool Contains (T item) { return items.Contains (item); }
        public void CopyTo (T [] array, int arrayIndex) { items.CopyTo (array, arrayIndex); }
        public bool IsReadOnly { get { return false; } }
        public IEnumerator<T> GetEnumerator () { return items.GetEnumerator (); }
        IEnumerator IEnumerable.GetEnumerator () { return items.GetEnumerator (); }
        void ICollection.CopyTo (Array array, int index) { ((ICollection) items).CopyTo (array, index); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
    }
}
