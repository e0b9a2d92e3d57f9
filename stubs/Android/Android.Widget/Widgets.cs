// Stand-in for android.widget's images, progress bars, layouts, flippers, scroll views and toasts.
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;

namespace Android.Widget
{
    public class ImageView : View
    {
        public ImageView (Context context) : base (context) { }

        public ImageView (Context context, IAttributeSet attrs) : base (context, attrs)
        {
            var src = Attribute (attrs, "src");
            if (src != null && src.StartsWith ("@drawable/"))
                Drawable = new Drawable { Name = src.Substring (10) };
        }

        public ImageView (Context context, IAttributeSet attrs, int defStyle) : this (context, attrs) { }
        public ImageView (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

        public Drawable Drawable { get; private set; }

        public virtual void SetImageResource (int resId)
        {
            Drawable = Drawable.FromResource (resId);
        }

        public virtual void SetImageDrawable (Drawable drawable)
        {
            Drawable = drawable;
        }

        /// <summary>
        /// Without a drawable the level is lost; Android keeps it for later drawables.
        /// </summary>
        public void SetImageLevel (int level)
        {
            if (Drawable != null)
                Drawable.SetLevel (level);
        }

        /// <summary>
        /// Pixels are dropped for a Drawable named bitmap; Android wraps the bitmap itself.
        /// </summary>
        public virtual void SetImageBitmap (Bitmap bm)
        {
            Drawable = bm == null ? null : new Drawable { Name = "bitmap" };
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton (Context context) : base (context) { }
        public ImageButton (Context context, IAttributeSet attrs) : base (context, attrs) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar (Context context) : base (context) { }
        public ProgressBar (Context context, IAttributeSet attrs) : base (context, attrs) { }

        /// <summary>
        /// Stored as given, not clamped into range as Android does.
        /// </summary>
        public virtual int Progress { get; set; }
        public int SecondaryProgress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
    }

    public class SeekBar : ProgressBar
    {
        public interface IOnSeekBarChangeListener : IJavaObject
        {
            void OnProgressChanged (SeekBar seekBar, int progress, bool fromUser);
            void OnStartTrackingTouch (SeekBar seekBar);
            void OnStopTrackingTouch (SeekBar seekBar);
        }

        IOnSeekBarChangeListener listener;

        public SeekBar (Context context) : base (context) { }
        public SeekBar (Context context, IAttributeSet attrs) : base (context, attrs) { }

        public int ThumbOffset { get; set; }

        public void SetOnSeekBarChangeListener (IOnSeekBarChangeListener l)
        {
            listener = l;
        }

        /// <summary>
        /// Empty here; Android sets the thumb drawable.
        /// </summary>
        public void SetThumb (Drawable thumb)
        {
        }

        // The device's drag of the thumb to a position.
        internal void SeekByUser (int progress)
        {
            if (listener != null)
                listener.OnStartTrackingTouch (this);
            Progress = progress;
            if (listener != null) {
                listener.OnProgressChanged (this, progress, true);
                listener.OnStopTrackingTouch (this);
            }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout (Context context) : base (context) { }
        public FrameLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
        public FrameLayout (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }

    public class LinearLayout : ViewGroup
    {
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams (int width, int height) : base (width, height) { }
        }

        public LinearLayout (Context context) : base (context) { }
        public LinearLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
        public LinearLayout (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

        public Orientation Orientation { get; set; }
    }

    // A LinearLayout's children side by side (0, the default) or one under another.
    public enum Orientation
    {
        Vertical = 1
    }

    public enum LayoutRules
    {
        LeftOf = 0,
        RightOf = 1,
        CenterVertical = 15
    }

    public class RelativeLayout : ViewGroup
    {
        // Where a child goes relative to its siblings; nothing is laid out here.
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public LayoutParams (ViewGroup.LayoutParams source) : base (source.Width, source.Height) { }

            public void AddRule (LayoutRules verb) { }
            public void AddRule (LayoutRules verb, int anchor) { }
        }

        public RelativeLayout (Context context) : base (context) { }
        public RelativeLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
        public RelativeLayout (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs) { }
        public RelativeLayout (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView (Context context) : base (context) { }
        public ScrollView (Context context, IAttributeSet attrs) : base (context, attrs) { }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView (Context context) : base (context) { }
        public HorizontalScrollView (Context context, IAttributeSet attrs) : base (context, attrs) { }

        public int ScrollX { get; private set; }

        /// <summary>
        /// y is ignored and x not clamped, unlike Android.
        /// </summary>
        public void ScrollTo (int x, int y)
        {
            ScrollX = x;
        }
    }

    // A flipper shows one child at a time.
    public class ViewAnimator : FrameLayout
    {
        int displayed;

        public ViewAnimator (Context context) : base (context) { }
        public ViewAnimator (Context context, IAttributeSet attrs) : base (context, attrs) { }

        public Animation InAnimation { get; set; } = new Animation ();
        public Animation OutAnimation { get; set; } = new Animation ();

        /// <summary>
        /// An out-of-range index hides every child, where Android wraps it; OutAnimation never runs
        /// here.
        /// </summary>
        public int DisplayedChild {
            get { return displayed; }
            set {
                if (value == displayed)
                    return;
                displayed = value;
                for (int i = 0; i < ChildCount; i++)
                    GetChildAt (i).Visibility = i == value ? ViewStates.Visible : ViewStates.Gone;
                InAnimation.Run ();
            }
        }

        /// <summary>
        /// Inserting at or before the displayed index doesn't move it here; Android advances it so
        /// the same child stays shown.
        /// </summary>
        public override void AddView (View child, int index)
        {
            base.AddView (child, index);
            child.Visibility = IndexOfChild (child) == displayed ? ViewStates.Visible : ViewStates.Gone;
        }

        public void SetInAnimation (Context context, int resourceID)
        {
            InAnimation = AnimationUtils.LoadAnimation (context, resourceID);
        }

        public void SetOutAnimation (Context context, int resourceID)
        {
            OutAnimation = AnimationUtils.LoadAnimation (context, resourceID);
        }
    }

    public class ViewFlipper : ViewAnimator
    {
        public ViewFlipper (Context context) : base (context) { }
        public ViewFlipper (Context context, IAttributeSet attrs) : base (context, attrs) { }

        public void StopFlipping () { }
    }

    public class TwoLineListItem : RelativeLayout
    {
        public TwoLineListItem (Context context) : base (context) { }
        public TwoLineListItem (Context context, IAttributeSet attrs) : base (context, attrs) { }

        public TextView Text1 { get { return FindViewById<TextView> (Android.Resource.Id.Text1); } }
        public TextView Text2 { get { return FindViewById<TextView> (Android.Resource.Id.Text2); } }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        readonly string text;

        Toast (string text)
        {
            this.text = text;
        }

        /// <summary>
        /// context and duration are ignored; Android shows the toast for the chosen length.
        /// </summary>
        public static Toast MakeText (Context context, string text, ToastLength duration)
        {
            return new Toast (text);
        }

        public void Show ()
        {
            AndroidProcess.ShowToast (text);
        }
    }
}
