/*
 * Binds a springboard item's state to an Android view. The image view is looked up by resource id
 * on first use and cached. The active state swaps the icon between the enabled and disabled
 * drawables. The enabled state sets the view's enabled, clickable and focusable flags together.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Selbevio.UI.Android
{
    internal class AndroidSpringboardItem : SpringboardItem<View, ImageView, int>
    {
        public override ImageView ImageView {
            get {
                if (image_view == null)
                    image_view = View.FindViewById<ImageView> (Resource.Id.image);
                return image_view;
            }
        }

        public override bool IsActive {
            set {
                // With no image view found, setting the active state changes nothing.
                if (ImageView == null)
                    return;

                int icon = value ? EnabledIcon : DisabledIcon;
                ImageView.SetImageResource (icon);
            }
        }

        public override bool IsEnabled {
            set {
                if (View == null)
                    return;

                View.Enabled = View.Clickable = View.Focusable = value;
            }
        }
    }
}
