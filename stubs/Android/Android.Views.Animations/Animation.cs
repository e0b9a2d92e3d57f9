// Stand-in for android.view.animation: an animation ends as soon as it starts.
using Android.Content;

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public interface IAnimationListener : Android.Runtime.IJavaObject
        {
            void OnAnimationEnd (Animation animation);
            void OnAnimationStart (Animation animation);
        }

        IAnimationListener listener;

        public void SetAnimationListener (IAnimationListener listener)
        {
            this.listener = listener;
        }

        internal void Run ()
        {
            if (listener == null)
                return;
            listener.OnAnimationStart (this);
            listener.OnAnimationEnd (this);
        }
    }

    public static class AnimationUtils
    {
        public static Animation LoadAnimation (Context context, int id)
        {
            // This stub ignores the id and returns a bare Animation. Android loads the animation
            // resource and throws Resources.NotFoundException for an unknown id.
            return new Animation ();
        }
    }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : Android.Runtime.IJavaObject
    {
    }

    public class OvershootInterpolator : Java.Lang.Object, IInterpolator
    {
    }
}

namespace Android.Widget
{
    // Scrolls end as soon as they start.
    public class Scroller : Java.Lang.Object
    {
        public Scroller (Android.Content.Context context, Android.Views.Animations.IInterpolator interpolator) { }

        public int CurrX { get; private set; }
        public bool IsFinished { get { return true; } }

        public bool ComputeScrollOffset () { return false; }
        public void ForceFinished (bool finished) { }

        public void StartScroll (int startX, int startY, int dx, int dy, int duration)
        {
            CurrX = startX + dx;
        }
    }
}
