/*
 * An async image view that clips its drawing to a rounded rectangle with a radius of CornerRadius.
 * The clip path is built on the first draw from the view's size at that moment. Whether the canvas
 * supports clipping is learned on the first draw attempt. The answer is kept in a static flag
 * shared by all instances. After one UnsupportedOperationException, every instance draws without
 * clipping.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Selbevio.UI.Android
{
    public class RoundedCornersAsyncImageView : AsyncImageView
    {
        public float CornerRadius = 7.0f;

        private static Nullable<bool> can_clip_path;
        private Path clip_path;

        public RoundedCornersAsyncImageView(Context context) : base (context)
        {}

        public RoundedCornersAsyncImageView(Context context, IAttributeSet attrs) : base (context, attrs)
        {}

        public RoundedCornersAsyncImageView(Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
        {}

        private void ComputeClipPath()
        {
            // Built only once, so a later size change keeps the path from the first draw.
            if (clip_path == null)
            {
                clip_path = new Path();
                RectF rect = new RectF(0, 0, this.Width, this.Height);
                clip_path.AddRoundRect(rect, CornerRadius, CornerRadius, Path.Direction.Cw);
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            /*
                This check is necessary because ICS doesn't support clip paths on canvases that are rendered in hardware.
             */
            if (can_clip_path.HasValue && !can_clip_path.Value)
            {
                base.OnDraw(canvas);
                return;
            }

            try
            {
                ComputeClipPath();
                canvas.ClipPath(clip_path);
                can_clip_path = true;
            }
            catch (Java.Lang.UnsupportedOperationException)
            {
                // From now on every instance skips the clip and draws a plain rectangle.
                can_clip_path = false;
            }

            base.OnDraw(canvas);
        }
    }
}
