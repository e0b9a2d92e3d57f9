// Stand-in for android.view.ViewGroup: a view holding child views.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public interface IViewManager : IJavaObject
    {
        void AddView (View view, ViewGroup.LayoutParams @params);
        void RemoveView (View view);
    }

    public class ViewGroup : View, IViewParent, IViewManager
    {
        public class LayoutParams : Java.Lang.Object
        {
            public const int FillParent = -1;
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams (int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        readonly List<View> children = new List<View> ();

        public ViewGroup (Context context) : base (context) { }
        public ViewGroup (Context context, IAttributeSet attrs) : base (context, attrs) { }
        public ViewGroup (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

        public int ChildCount { get { return children.Count; } }

        public View GetChildAt (int index)
        {
            return index >= 0 && index < children.Count ? children [index] : null;
        }

        public int IndexOfChild (View child)
        {
            return children.IndexOf (child);
        }

        public virtual void AddView (View child)
        {
            AddView (child, -1);
        }

        public virtual void AddView (View child, int index)
        {
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException ("The specified child already has a parent.");
            child.Parent = this;
            // In this stub an index past the end appends the child. Android appends only for a
            // negative index or one equal to the child count, and throws IndexOutOfBoundsException
            // for anything beyond.
            if (index < 0 || index > children.Count)
                children.Add (child);
            else
                children.Insert (index, child);
        }

        public virtual void AddView (View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView (child, -1);
        }

        public virtual void RemoveView (View view)
        {
            if (children.Remove (view))
                view.Parent = null;
        }

        public virtual void RemoveAllViews ()
        {
            foreach (var child in children)
                child.Parent = null;
            children.Clear ();
        }

        internal override View FindViewTraversal (int id)
        {
            if (Id == id)
                return this;
            foreach (var child in children) {
                var found = child.FindViewTraversal (id);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
