/*
 * An ImageView that fetches its bitmap asynchronously from the session image store and can drop it
 * while its window is hidden. A load records the uri and size, then asks the store. The callback
 * applies the result only when it matches the latest request. When the window becomes visible the
 * view repeats the recorded request; any other visibility clears the image, unless unloading has
 * been switched off.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Android.Views;

namespace Selbevio.UI.Android
{
    public class AsyncImageView : ImageView
    {
        private Uri image_uri;
        private int width;
        private int height;

        private bool unload_on_window_visibility_change = true;

        public Uri Uri {
            get { return image_uri; }
        }

        public bool UnloadOnWindowVisibilityChanged {
            get { return unload_on_window_visibility_change; }
            set { unload_on_window_visibility_change = value; }
        }

        public AsyncImageView(Context context) : base(context)
        {}

        public AsyncImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {}

        public AsyncImageView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {}

        public void LoadUriFromImageStore (Uri imageUri, int width, int height)
        {
            image_uri = imageUri;
            this.width = width;
            this.height = height;

            Session.ImageStore.Get (imageUri, width, height, OnSourceUriLoaded);
        }

        private void OnSourceUriLoaded (Uri imageUri, object bitmap) {
            // A view asked for A and then B ignores A's late result; results that are not Bitmaps
            // are ignored too.
            if (!(bitmap is Bitmap) || image_uri != imageUri)
                return;

            SetImageBitmap (bitmap as Bitmap);
        }

        protected override void OnWindowVisibilityChanged (ViewStates visibility)
        {
            base.OnWindowVisibilityChanged (visibility);

            if (!UnloadOnWindowVisibilityChanged)
                return;

            // reload image when the view becomes visible again
            if (visibility == ViewStates.Visible && image_uri != null) {
                // Uses the recorded width and height, so the reload asks for the same size as the
                // original request.
                LoadUriFromImageStore (image_uri, width, height);
                return;
            }

            // Reached for invisible or gone states, and also for visible when no uri was ever
            // loaded.
            SetImageBitmap (null);
        }
    }
}
