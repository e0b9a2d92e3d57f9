/*
 * Builds activity-stream rows on Android: a user portrait, a sentence of plain text and tappable
 * user names, a time label, and in the sources variant a horizontally paged strip of source cards.
 * The base view gathers the sentence in one SpannableStringBuilder and sets it on the TextView
 * again after each append. ClearUpdate replaces the builder so a reused row starts empty. Name
 * spans and portrait clicks navigate to the user view. UpdateWithSourcesItemView sizes cards from
 * the screen width and lets PagingTouchListener snap the scroll to whole cards when a touch ends,
 * raising began and ended events.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selbevio.UI.Views;
using Selbevio.Data;
using Android.Text;
using Android.Text.Style;
using Android.Graphics;

namespace Selbevio.UI.Android
{
	public class UpdateItemViewBase : LayoutView
	{
		private AsyncImageView user_icon;
		private TextView update_textview;
		/// <summary>
		/// Gathers the sentence across append calls until ClearUpdate replaces it.
		/// </summary>
		private SpannableStringBuilder update_spannable;
		private TextView when_textview;

		public UpdateItemViewBase (Context context, int resource) : base (context, resource)
		{
			user_icon = FindViewById<AsyncImageView> (Resource.Id.user_icon);
			update_textview = FindViewById<TextView> (Resource.Id.update_text);
			// LinkMovementMethod is what delivers taps to the ClickableSpans, so name links work
			// only with this set.
			update_textview.MovementMethod = global::Android.Text.Method.LinkMovementMethod.Instance;
			update_spannable = new SpannableStringBuilder ();
			when_textview = FindViewById<TextView> (Resource.Id.when);
		}

		public void SetUser (User user)
		{
			// The listener is replaced on each call, so a reused row navigates to its current
			// user; the icon is requested at 200 by 200.
			user_icon.SetOnClickListener (new UserPortraitClickListener (user));
			user_icon.LoadUriFromImageStore (user.IconUri, 200, 200);
		}

		public virtual void ClearUpdate ()
		{
			update_spannable.Dispose ();
			update_spannable = new SpannableStringBuilder ();
		}

		/// <summary>
		/// Marks the range [start, end) of raw with a click span and a text-appearance style;
		/// ExclusiveExclusive keeps text inserted at either edge out of the click span.
		/// </summary>
		protected ISpannable CreateUserLinkSpan (string raw, string userKey, int start, int end)
		{
			var span = SpannableFactory.Instance.NewSpannable (raw);
			span.SetSpan (new UserClickableSpan (userKey), start, end, SpanTypes.ExclusiveExclusive);
			span.SetSpan (new TextAppearanceSpan (Context, Resource.Style.ActivityStreamUserLinkStyle), start, end, SpanTypes.Composing);
			return span;
		}

		/// <summary>
		/// Adds a space before every piece except the first, so "Ann" then "liked this" reads "Ann
		/// liked this".
		/// </summary>
		private void AppendToUpdateSpannable (Java.Lang.ICharSequence s)
		{
			if (update_spannable.Length () > 0) {
				update_spannable.Append (" ");
			}

			update_spannable.Append (s);
		}

		private void AppendToUpdateSpannable (string s)
		{
			AppendToUpdateSpannable (new Java.Lang.String (s));
		}

		/// <summary>
		/// The optional comma goes straight after the name, outside the span.
		/// </summary>
		public void AppendUserToUpdate (User user, bool append_comma = false)
		{
			var link_span = CreateUserLinkSpan (user.Name, user.ObjectKey.ToString (), 0, user.Name.Length);
			AppendToUpdateSpannable (link_span);
			if (append_comma)
				update_spannable.Append (", ");
			update_textview.SetText (update_spannable, TextView.BufferType.Spannable);
		}

		public void AppendStringToUpdate (string s)
		{
			AppendToUpdateSpannable (s);
			update_textview.SetText (update_spannable, TextView.BufferType.Spannable);
		}

		/// <summary>
		/// Formats s with the user's name and links its first occurrence: "{0} followed you" with
		/// "Ann" gives "Ann followed you", with the link over 0 to 3.
		/// </summary>
		public void AppendStringToUpdateAndLinkifyUser (string s, User user)
		{
			var x = Vernacular.Catalog.Format (s, user.Name);
			var i = x.IndexOf (user.Name);
			var link_span = CreateUserLinkSpan (x, user.ObjectKey.ToString (), i, i + user.Name.Length);
			AppendToUpdateSpannable (link_span);
			update_textview.SetText (update_spannable, TextView.BufferType.Spannable);

		}

		public void AppendUsersToUpdate (User[] users)
		{
			for (int i = 0; i < users.Length; i++) {
				// True for every user but the final one, so with three users commas follow the
				// first two names only.
				bool is_last = i < (users.Length - 1);
				AppendUserToUpdate (users[i], is_last);
			}
		}

		/// <summary>
		/// Unlike the other append methods, this one adds no separating space before the phrase.
		/// </summary>
		public void AppendPossessiveUserToUpdate (User user, string possession)
		{
			possession = Vernacular.Catalog.Format (possession, user.Name);
			var i = possession.IndexOf (user.Name);
			var link_span = CreateUserLinkSpan (possession, user.ObjectKey.ToString (), i, i + user.Name.Length);
			update_spannable.Append (link_span);
			update_textview.SetText (update_spannable, TextView.BufferType.Spannable);
		}

		/// <summary>
		/// Shows the given text directly without touching update_spannable, so the next append call
		/// puts the accumulated sentence back on screen.
		/// </summary>
		protected void SetUpdateSpannable (ISpannable spannable)
		{
			update_textview.SetText (spannable, TextView.BufferType.Spannable);
		}

		public void SetWhen (string when)
		{
			when_textview.Text = when;
		}

		private class UserClickableSpan : ClickableSpan
		{
			private string user_key;

			public UserClickableSpan (string user_key) : base ()
			{
				this.user_key = user_key;
			}

			/// <summary>
			/// Builds a User from the stored key alone and navigates to the user view with it.
			/// </summary>
			public override void OnClick (View widget)
			{
				var user = new User (new ObjectKey (user_key));
				NavigationManager.Navigate (typeof (IUserView), user);
			}

			public override void UpdateDrawState (TextPaint ds)
			{
				base.UpdateDrawState (ds);
				// Drops the default link underline; color and size come from the
				// TextAppearanceSpan.
				ds.UnderlineText = false;
			}
		}

		private class UserPortraitClickListener : Java.Lang.Object, View.IOnClickListener
		{
			private User user;

			public UserPortraitClickListener (User user) : base ()
			{
				this.user = user;
			}

			public void OnClick (View v)
			{
				NavigationManager.Navigate (typeof (IUserView), user);
			}
		}

	}

	public class UpdateWithSourcesItemView : UpdateItemViewBase
	{
		/// <summary>
		/// Used both as the container's right padding once there are two or more cards and as part
		/// of the width taken off each card.
		/// </summary>
		private const int source_width_constant_offset = 90;

		private LinearLayout sources_container;
		private HorizontalScrollView scroll_view;
		private PagingTouchListener paging_touch_listener;

		private int max_source_width;
		private int source_width_computed_offset;

		/// <summary>
		/// Subscriptions pass straight through to the paging listener, which the constructor
		/// creates.
		/// </summary>
		public event EventHandler SourcesBeganScrolling {
			add { paging_touch_listener.ScrollingBeganHandler += value; }
			remove { paging_touch_listener.ScrollingBeganHandler -= value; }
		}
 
		public event EventHandler SourcesEndedScrolling {
			add { paging_touch_listener.ScrollingEndedHandler += value; }
			remove { paging_touch_listener.ScrollingEndedHandler -= value; }
		}

		public UpdateWithSourcesItemView (Context context, int resource) : base (context, resource)
		{
			sources_container = FindViewById<LinearLayout> (Resource.Id.sources_container);
			scroll_view = FindViewById<HorizontalScrollView> (Resource.Id.source_scroller);

			// Width of a lone card: screen width minus the first child's horizontal padding.
			max_source_width = Context.Resources.DisplayMetrics.WidthPixels - (GetChildAt (0).PaddingLeft + GetChildAt (0).PaddingRight);
			// Taken off every card once there are several; padding 10 + 10 and constant 90 give
			// 110, so on a 720-pixel screen with unpadded child the cards are 610 wide.
			source_width_computed_offset = PaddingLeft + PaddingRight + source_width_constant_offset;

			// The listener's page width works out to the same multi-card width, so snapping lines
			// up with card edges.
			paging_touch_listener = new PagingTouchListener (scroll_view, max_source_width, source_width_computed_offset);
			scroll_view.SetOnTouchListener (paging_touch_listener);
		}

		public void AddSource (Source source)
		{
			var item = new ListItemView (Context, new SourceClickedListener (source), null);
			item.SetImageUri (source.IconUri);

			string name = null;
			string artist = null;
			// Artists give no second line; a source matching none of the cases keeps both texts
			// null.
			switch (source) {
			case Album album:
				name = album.Name;
				artist = album.ArtistName;
				break;
			case Track track:
				name = track.Name;
				artist = track.ArtistName;
				break;
			case Playlist playlist:
				name = playlist.Name;
				artist = playlist.OwnerName;
				break;
			case Artist artist_source:
				name = artist_source.Name;
				break;
			}

			item.SetText (name, artist);
			item.SetWidth (max_source_width);
			
			// When a second card arrives, every existing card and the new one shrink to the
			// multi-card width and the container gains right padding; a lone card keeps full
			// width.
			if (sources_container.ChildCount > 0) {
				sources_container.SetPadding (0, 0, source_width_constant_offset, 0);
				for (int i = 0; i < sources_container.ChildCount; i++) {
					((ListItemView) sources_container.GetChildAt (i)).SetWidth (max_source_width - source_width_computed_offset);
				}
				item.SetWidth (max_source_width - source_width_computed_offset);
			}
			
			sources_container.AddView (item);
		}

		/// <summary>
		/// Also removes cards, padding and scroll position so a reused row starts at its first
		/// card.
		/// </summary>
		public override void ClearUpdate ()
		{
			base.ClearUpdate ();
			sources_container.RemoveAllViews ();
			sources_container.SetPadding (0, 0, 0, 0);
			scroll_view.ScrollTo (0, 0);
		}

		private class PagingTouchListener : Java.Lang.Object, View.IOnTouchListener
		{
			HorizontalScrollView scroll_view;
			LinearLayout items_container;

			Scroller scroller;
			Action scroll_view_action;

			int max_page_width;
			int page_offset;
			int current_page;

			public event EventHandler ScrollingBeganHandler;
			public event EventHandler ScrollingEndedHandler;

			public PagingTouchListener (HorizontalScrollView scroll_view, int max_page_width, int page_offset) : base ()
			{
				this.scroll_view = scroll_view;
				this.max_page_width = max_page_width;
				this.page_offset = page_offset;

				// The scroll view's first child is taken as the container of cards.
				items_container = (LinearLayout) scroll_view.GetChildAt (0);

				scroller = new Scroller (scroll_view.Context, new global::Android.Views.Animations.OvershootInterpolator ());
				// Each run advances the Scroller one step, scrolls to it and posts itself again
				// until the animation finishes.
				scroll_view_action = () => {
					scroller.ComputeScrollOffset ();
					scroll_view.ScrollTo (scroller.CurrX, 0);

					if (!scroller.IsFinished)
						scroll_view.Post (scroll_view_action);
				};
			}

			bool View.IOnTouchListener.OnTouch (View v, MotionEvent e)
			{
				// Every touch halts a running snap so the finger takes over.
				scroller.ForceFinished (true);
				scroll_view.RemoveCallbacks (scroll_view_action);

				if (e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel) {
					// With pages of 610, left padding 0 and three cards (container 1920, right
					// padding 90), max_x is 1220; ScrollX 400 gives 400 + 305 = 705, page 1, x
					// 610, and a 500 ms scroll of 210.
					var scroll_content_width = max_page_width - page_offset;
					var left = items_container.PaddingLeft;
					var right = (items_container.Width - items_container.PaddingRight);
					var max_x = right - scroll_content_width;

					var scroll_view_x = scroll_view.ScrollX;
					var view_scroll_x = scroll_view_x + (scroll_content_width / 2) - left;

					current_page = view_scroll_x / scroll_content_width;
					var x = left + (current_page * scroll_content_width);

					var final_scroll_to = Math.Max (Math.Min (max_x, x), left);

					scroller.StartScroll (scroll_view_x, 0, final_scroll_to - scroll_view_x, 0, 500);
					scroll_view.Post (scroll_view_action);

					if (ScrollingEndedHandler != null)
						ScrollingEndedHandler (this, null);

					// Consuming Up and Cancel keeps HorizontalScrollView from running its own
					// fling; other events return false so it still follows the finger.
					return true;
				}

				// Began is raised on Down, before any movement.
				if (e.Action == MotionEventActions.Down && ScrollingBeganHandler != null)
					ScrollingBeganHandler (this, null);

				return false;
			}
		}

		private class SourceClickedListener : Java.Lang.Object, View.IOnClickListener
		{
			private Source source;

			public SourceClickedListener (Source source) : base ()
			{
				this.source = source;
			}

			void View.IOnClickListener.OnClick (View v)
			{
				NavigationManager.Navigate (source);
			}
		}

	}

	


	/// <summary>
	/// Adds no behaviour to UpdateWithSourcesItemView beyond its own type.
	/// </summary>
	public class AddToCollectionUpdateItemView : UpdateWithSourcesItemView
	{
		public AddToCollectionUpdateItemView (Context context, int resource) : base (context, resource)
		{
		}
	}

	public class AddToPlaylistUpdateItemView : UpdateWithSourcesItemView
	{
		public AddToPlaylistUpdateItemView (Context context, int resource) : base (context, resource)
		{
		}
	}
}
