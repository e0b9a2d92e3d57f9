/*
 * A list item view for the player. Its first constructor inflates the player row layout and
 * forwards the optional click listeners to the base class. The overrides supply a player-specific
 * header layout and background drawable.
 */
using Android.Content;
using Android.Util;
using Android.Views;

namespace Selbevio.UI.Android
{
    public class PlayerListItemView : ListItemView
    {
        /// <summary>
        /// Both listeners may be null; the trailing true is passed to the base unchanged.
        /// </summary>
        public PlayerListItemView (Context context, View.IOnClickListener activated_listener = null, View.IOnClickListener action_activated_listener = null)
            : base (context, Resource.Layout.player_list_item, activated_listener, action_activated_listener, true)
        { }

        public PlayerListItemView (Context context, IAttributeSet attrs) : base (context, attrs)
        { }

        public PlayerListItemView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
        { }

        protected override int HeaderLayoutId {
            get { return Resource.Layout.player_listitem_header; }
        }

        protected override int BackgroundResourceId {
            get { return Resource.Drawable.player_list_item_background; }
        }
    }
}
