using Android.Content;
using Android.Widget;
using Android.Util;
using Android.OS;

namespace Selbevio.UI.Android {
    public class SafeViewFlipper : ViewFlipper {
        public SafeViewFlipper (Context context) : base (context) {}
        public SafeViewFlipper (Context context, IAttributeSet attrs) : base (context, attrs) {}

        // The only reason we have to override this is because OnDetachedFromWindow somehow
        // throws in some bizarre circumstance: try { ... } catch { ... } it just in case
        protected override void OnDetachedFromWindow ()
        {
            // Only IllegalArgumentException is caught; anything else still propagates.
            try {
                base.OnDetachedFromWindow ();
            } catch (Java.Lang.IllegalArgumentException e) {
                Log.Debug ("SafeViewFlipper", e, "Stopped a ViewFlipper crash");
                // Stops automatic flipping after the failed detach.
                StopFlipping ();
            }
        }
    }
}
