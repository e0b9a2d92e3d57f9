// Stand-in for android.view.View and ViewGroup: a tree of views with ids, state and events; no drawing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public interface IViewParent : IJavaObject
    {
    }

    public class View : Java.Lang.Object
    {
        public interface IOnClickListener : IJavaObject
        {
            void OnClick (View v);
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch (View v, MotionEvent e);
        }

        public class ClickEventArgs : EventArgs
        {
        }

        public class LongClickEventArgs : EventArgs
        {
            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public bool HasFocus { get; private set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs (MotionEvent e)
            {
                Event = e;
            }

            public MotionEvent Event { get; private set; }
            public bool Handled { get; set; }
        }

        IOnClickListener click_listener;
        IOnTouchListener touch_listener;

        public View (Context context)
        {
            Context = context;
            Id = -1;
            Enabled = true;
            Focusable = true;
        }

        internal const string AndroidNamespace = "http://schemas.android.com/apk/res/android";

        internal static string Attribute (IAttributeSet attrs, string name)
        {
            return attrs == null ? null : attrs.GetAttributeValue (AndroidNamespace, name);
        }

        // The attributes every view takes from its layout element.
        public View (Context context, IAttributeSet attrs) : this (context)
        {
            var id = Attribute (attrs, "id");
            if (id != null)
                Id = ResourceTable.Reference (id);
            var visibility = Attribute (attrs, "visibility");
            if (visibility != null)
                Visibility = visibility == "gone" ? ViewStates.Gone : visibility == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            if (Attribute (attrs, "enabled") == "false")
                Enabled = false;
            if (Attribute (attrs, "clickable") == "true")
                Clickable = true;
            LayoutParameters = new ViewGroup.LayoutParams (Dimension (Attribute (attrs, "layout_width")), Dimension (Attribute (attrs, "layout_height")));
        }

        // "fill_parent", "match_parent", "wrap_content", "48dp", "@dimen/x": in pixels
        internal static int Dimension (string value)
        {
            if (value == null || value == "wrap_content")
                return ViewGroup.LayoutParams.WrapContent;
            if (value == "fill_parent" || value == "match_parent")
                return ViewGroup.LayoutParams.MatchParent;
            if (value.StartsWith ("@dimen/"))
                return AndroidProcess.Resources.GetDimensionPixelSize (ResourceTable.Reference (value));
            var number = Single.Parse (value.Substring (0, value.Length - 2), System.Globalization.CultureInfo.InvariantCulture);
            return (int) Math.Round (value.EndsWith ("px") ? number : number * AndroidProcess.Resources.DisplayMetrics.Density);
        }

        public View (IntPtr handle, JniHandleOwnership transfer)
        {
            Id = -1;
            Enabled = true;
        }

        public Context Context { get; internal set; }
        public int Id { get; set; }
        public virtual Java.Lang.Object Tag { get; set; }
        public virtual bool Enabled { get; set; }
        public bool Clickable { get; set; }
        public bool Focusable { get; set; }
        public bool Selected { get; set; }
        public IViewParent Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        /// <summary>
        /// Width and Height are always 0 in this stub, which never measures or lays out. Android
        /// gives the size from the last layout pass.
        /// </summary>
        public int Width { get { return 0; } }
        public int Height { get { return 0; } }
        public Android.OS.IBinder WindowToken { get { return null; } }
        public Android.Views.Animations.Animation Animation { get; private set; }

        ViewStates visibility;
        public virtual ViewStates Visibility {
            get { return visibility; }
            set { visibility = value; }
        }

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public void SetOnClickListener (IOnClickListener l)
        {
            click_listener = l;
        }

        public void SetOnTouchListener (IOnTouchListener l)
        {
            touch_listener = l;
        }

        // The device's tap: a touch, then the click, as Android dispatches them.
        public virtual bool PerformClick ()
        {
            if (!Enabled)
                return false;
            // This stub first sends an Up touch through the touch listener, the Touch event and
            // OnTouchEvent, and any of these can consume the tap before the click. Android's
            // performClick calls only the click listener and dispatches no touch.
            var e = new MotionEvent (MotionEventActions.Up);
            if (touch_listener != null && touch_listener.OnTouch (this, e))
                return true;
            var touch = Touch;
            if (touch != null) {
                var args = new TouchEventArgs (e);
                touch (this, args);
                if (args.Handled)
                    return true;
            }
            if (OnTouchEvent (e))
                return true;
            var handler = Click;
            if (handler != null)
                handler (this, new ClickEventArgs ());
            else if (click_listener != null)
                click_listener.OnClick (this);
            else
                return false;
            return true;
        }

        public virtual bool PerformLongClick ()
        {
            var handler = LongClick;
            if (!Enabled || handler == null)
                return false;
            var args = new LongClickEventArgs { Handled = true };
            handler (this, args);
            return args.Handled;
        }

        public virtual bool OnTouchEvent (MotionEvent e)
        {
            return false;
        }

        public View FindViewById (int id)
        {
            return FindViewTraversal (id);
        }

        public T FindViewById<T> (int id) where T : View
        {
            return FindViewTraversal (id) as T;
        }

        internal virtual View FindViewTraversal (int id)
        {
            return Id == id ? this : null;
        }

        public bool Post (Action action)
        {
            return Android.Runtime.AndroidProcess.MainHandler.Post (action);
        }

        public bool RemoveCallbacks (Action action)
        {
            Android.Runtime.AndroidProcess.MainHandler.RemoveCallbacks (action);
            return true;
        }

        public void SetPadding (int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public void SetBackgroundResource (int resid)
        {
            Background = Drawable.FromResource (resid);
        }

        public void SetBackgroundColor (Color color)
        {
            Background = new ColorDrawable (color);
        }

        public void StartAnimation (Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            // In this stub the listener's start and end both run here at once. Android calls them
            // later, from the animation's frames, with the end coming after its duration.
            animation.Run ();
        }

        public void ClearAnimation ()
        {
            Animation = null;
        }

        protected virtual void OnDraw (Canvas canvas)
        {
        }

        protected virtual void OnDetachedFromWindow ()
        {
        }

        protected virtual void OnWindowVisibilityChanged (ViewStates visibility)
        {
        }

        protected virtual void OnFinishInflate ()
        {
        }

        internal void FinishInflate ()
        {
            OnFinishInflate ();
        }
    }
}
