/*
 * Reusable list row that binds an icon, up to three text lines, a sync progress bar, an explicit
 * badge and a collection action button. The code-side constructors inflate a row layout through
 * LayoutView and wire click and long-click listeners; the XML constructors inflate the header
 * layout into this view instead. Both paths call SetupResources, which looks up the child views by
 * id; any of them may be null when the layout lacks that id, and most setters skip null views.
 * Callers are expected to call SetText before SetSource, because SetProgress decides which text
 * line to hide from the secondary line's visibility.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Selbevio.Data;

namespace Selbevio.UI.Android
{
	public class ListItemView : LayoutView
	{
		/// <summary>
		/// Inflated only by the XML constructors.
		/// </summary>
		protected virtual int HeaderLayoutId {
			get {
				return Resource.Layout.list_item_header;
			}
		}

		protected virtual int BackgroundResourceId {
			get {
				return Resource.Drawable.list_item_background;
			}
		}

		public ListItemView (Context context, View.IOnClickListener activated_listener = null, View.IOnClickListener action_activated_listener = null)
			: this (context, Resource.Layout.list_item_view, activated_listener, action_activated_listener)
		{
		}
		
		public ListItemView (Context context, int resource, View.IOnClickListener activated_listener = null, View.IOnClickListener action_activated_listener = null, bool setBackgroundResource = true) : base (context, resource)
		{
			// Child lookup must come before the listeners are wired, since those use
			// action_button.
			SetupResources ();
			
			if (setBackgroundResource) {
				this.SetBackgroundResource (BackgroundResourceId);
			}	

			if (activated_listener != null) {
				this.SetOnClickListener (activated_listener);
				this.Clickable = true;
				// Only rows given a click listener become clickable and focusable.
				base.Focusable = true;
			}

			if (action_activated_listener != null) {
				if (action_button != null) {
					// Making the button non-focusable keeps the row itself focusable as a whole in
					// the list.
					action_button.Focusable = false;
					action_button.SetOnClickListener (action_activated_listener);
				}

				// Without action bar support, a long press on the row calls the action listener
				// with the row as the view and marks the event handled.
				if (!ActionBarHelper.SupportsActionBar) {
					this.LongClick += (o, args) => {
						action_activated_listener.OnClick (this);
						args.Handled = true;
					};
				}
			}
		}
		
		public ListItemView (Context context, IAttributeSet attrs) : this (context, attrs, 0)
		{
		}
		
		public ListItemView (Context context, IAttributeSet attrs, int defStyle) : base (context, attrs, defStyle)
		{
			LayoutInflater.From (context).Inflate (HeaderLayoutId, this, true);
			SetupResources ();
		}

		public override Java.Lang.Object Tag {
			get {
				return base.Tag;
			}
			
			// Copies the tag onto the action button so that a listener on either view can read the
			// same bound item.
			set {
				base.Tag = value;

				if (action_button != null) {
					action_button.Tag = value;
				}
			}
		}
		
		public ViewStates ImageVisibility {
			set { SetVisibility (value, image_view); }
		}

		/// <summary>
		/// Reset to true by SetupResources; SetSource sets it false for artists, and it selects
		/// which branch of SetActionButton runs.
		/// </summary>
		public bool IsActionButtonClickable {
			get;
			set;
		}
		
		public bool UnloadImageOnWindowVisibilityChange {
			set { image_view.UnloadOnWindowVisibilityChanged = value; }
		}
		
		/// <summary>
		/// Only true has an effect: it moves the primary container, or the primary text when no
		/// container exists, and the progress bar to the vertical centre.
		/// </summary>
		public bool IsSingleLine {
			set {
				if (value) {
					if (primary_container != null) {
						SetCenterVertical (primary_container);
					} else {
						SetCenterVertical (primary_textview);
					}
					
					SetCenterVertical (progress_bar);
				}
			}
		}
		
		/// <summary>
		/// A null URI hides the image. A new URI shows the placeholder drawable while it loads at
		/// the size in the layout parameters; the same URI again is not reloaded.
		/// </summary>
		public void SetImageUri (Uri uri)
		{
			if (image_view == null) {
				return;
			}
			
			image_view.Visibility = (uri != null) ? ViewStates.Visible : ViewStates.Gone;
			
			if (uri != null && image_view.Uri != uri) {
				image_view.SetImageResource (Resource.Drawable.missing_album);
				image_view.LoadUriFromImageStore (uri, image_view.LayoutParameters.Width, image_view.LayoutParameters.Height);
			}
		}
		
		/// <summary>
		/// Each SetText overload hides the lines it does not take, and a null or empty string hides
		/// its own line too. This one leaves the progress bar as it was, while the two- and
		/// three-argument forms hide it.
		/// </summary>
		public void SetText (string primary)
		{
			SetTextViewState (primary_textview, primary);
			SetVisibility (ViewStates.Gone, secondary_textview, tertiary_textview);
		}
		
		public void SetText (string primary, string secondary)
		{
			SetTextViewState (primary_textview, primary);
			SetTextViewState (secondary_textview, secondary);
			SetVisibility (ViewStates.Gone, tertiary_textview, progress_bar);
		}
		
		public void SetText (string primary, string secondary, string tertiary)
		{
			SetTextViewState (primary_textview, primary);
			SetTextViewState (secondary_textview, secondary);
			SetTextViewState (tertiary_textview, tertiary);
			SetVisibility (ViewStates.Gone, progress_bar);
		}
		
		/// <summary>
		/// A null source resets the row to no progress, no action button, no badge and enabled
		/// text. Otherwise artists get a non-clickable action button, and only tracks and albums
		/// are dimmed when CanStream is false.
		/// </summary>
		public void SetSource (Source source, Source context_source = null)
		{
			if (source == null) {
				SetProgress (false, 0);
				SetActionButton (null);
				SetExplicit (false);		
				SetAvailable (true);
				return;
			}
			
			IsActionButtonClickable = !(source is Artist);
			SetProgress (source.IsSyncing, source.SyncProgress);
			SetActionButton (source.GetCollectionState (context_source));
			SetExplicit (source.IsExplicit);
			
			var track = source as Track;
			var album = source as Album;
			if (track != null || album != null) {
				SetAvailable (source.CanStream);
			} else {
				SetAvailable (true);
			}
		}

		/// <summary>
		/// Run by every constructor, so IsActionButtonClickable starts true on each row.
		/// </summary>
		private void SetupResources ()
		{
			IsActionButtonClickable = true;
			image_view = FindViewById<AsyncImageView> (Resource.Id.iv_image);
			primary_container = FindViewById<LinearLayout> (Resource.Id.ll_primary_container);
			primary_textview = FindViewById<TextView> (Resource.Id.tv_primary);
			explicit_textview = FindViewById<TextView> (Resource.Id.tv_explicit);
			secondary_textview = FindViewById<TextView> (Resource.Id.tv_secondary);
			tertiary_textview = FindViewById<TextView> (Resource.Id.tv_tertiary);
			progress_bar = FindViewById<ProgressBar> (Resource.Id.pb_progress);
			action_button = FindViewById<ImageButton> (Resource.Id.ib_action);
		}

		public void SetAvailable (bool isEnabled)
		{
			if (primary_textview != null) {
				primary_textview.Enabled = isEnabled;
			}
			
			if (secondary_textview != null) {
				secondary_textview.Enabled = isEnabled;
			}

			if (tertiary_textview != null) {
				tertiary_textview.Enabled = isEnabled;
			}

			if (explicit_textview != null) {
				explicit_textview.Enabled = isEnabled;
			}
		}
		
		/// <summary>
		/// Removes the view and adds it back with copied parameters plus centre-vertical and, where
		/// those views exist, right-of-image and left-of-action-button rules. Re-adding places it
		/// after its former siblings.
		/// </summary>
		private void SetCenterVertical (View view)
		{
			if (view == null) {
				return;
			}
			
			var view_parent = (IViewManager)view.Parent;
			view_parent.RemoveView (view);
			var lp = new RelativeLayout.LayoutParams (view.LayoutParameters);
			lp.AddRule (LayoutRules.CenterVertical);
			if (image_view != null) {
				lp.AddRule (LayoutRules.RightOf, Resource.Id.iv_image);
			}		
			if (action_button != null) {
				lp.AddRule (LayoutRules.LeftOf, Resource.Id.ib_action);
			}
			
			view_parent.AddView (view, lp);
		}
		
		/// <summary>
		/// False maps to Gone, never to Invisible.
		/// </summary>
		private void SetVisibility (bool is_visible, params View[] views)
		{
			var state = is_visible ? ViewStates.Visible : ViewStates.Gone;
			SetVisibility (state, views);
		}

		private void SetVisibility (ViewStates visibility, params View[] views)
		{
			foreach (var view in views) {
				if (view != null) {
					view.Visibility = visibility;
				}
			}
		}

		/// <summary>
		/// Empty or null text collapses the view, so callers pass null to drop a line.
		/// </summary>
		private void SetTextViewState (TextView view, string text)
		{
			if (view == null) {
				return;
			}
			
			view.Text = text;
			view.Visibility = string.IsNullOrEmpty (text) ? ViewStates.Gone : ViewStates.Visible;
		}
		
		private void SetExplicit (bool isExplicit)
		{
			if (isExplicit) {
				var explicit_string = Vernacular.Catalog.GetString ("Explicit");
				SetTextViewState (explicit_textview, explicit_string);
			} else {
				SetTextViewState (explicit_textview, null);
			}
		}
		
		/// <summary>
		/// While syncing, the bar takes the place of a text line. If the secondary line is visible
		/// it becomes Invisible, so its space is kept; otherwise the primary line goes Gone. When
		/// not syncing, that same line is set Visible and the bar is hidden.
		/// </summary>
		private void SetProgress (bool is_syncing, int progress)
		{
			if (progress_bar == null) {
				return;			
			}	
		
			var other = (secondary_textview.Visibility != ViewStates.Visible) ? primary_textview : secondary_textview;
			var state = ((other == primary_textview)) ? ViewStates.Gone : ViewStates.Invisible;
			var invshow = (is_syncing) ? state : ViewStates.Visible;
			SetVisibility (invshow, other);
			
			progress_bar.Progress = progress;
			progress_bar.Visibility = is_syncing ? ViewStates.Visible : ViewStates.Gone;
		}
		
		/// <summary>
		/// Null hides the button. Any state other than Loading clears a running animation. Loading
		/// starts the spinner only when none is running, so rebinding does not restart it.
		/// </summary>
		private void SetActionButton (SourceCollectionState? state)
		{
			if (state == null) {
				action_button.Visibility = ViewStates.Gone;
				return;
			} else {
				action_button.Visibility = ViewStates.Visible;
			}
			
			if (state != SourceCollectionState.Loading && action_button.Animation != null) {
				action_button.ClearAnimation ();
			}

			if (IsActionButtonClickable) {
				switch (state) {
				case SourceCollectionState.Collected:
					action_button.SetImageResource (Resource.Drawable.btn_action_added_selector);
					break;

				case SourceCollectionState.Subscribed:
					action_button.SetImageResource (Resource.Drawable.btn_action_subscribed_selector);
					break;
					
				case SourceCollectionState.Loading:
					if (action_button.Animation == null) {
						action_button.SetImageResource (Resource.Drawable.btn_action_subscribed_selector);
						action_button.StartAnimation (AnimationUtils.LoadAnimation (Context, Resource.Animation.progress_rotate));
					}
					break;
				
				// When the service is not accessible, this branch sets no image.
				case SourceCollectionState.Ungettable:
					if (Session.IsSelbevioServiceAccessible) {
						action_button.SetImageResource (Resource.Drawable.btn_action_unavailable_selector);
					}
					break;
				
				default:
					action_button.SetImageResource (Resource.Drawable.btn_action_unadded_selector);
					break;
				}
			} else { // non clickable things
				// A non-clickable button is shown only for Ungettable while the service is
				// accessible, with the downloaded image; every other case hides it.
				switch (state) {
				case SourceCollectionState.Ungettable:
					if (Session.IsSelbevioServiceAccessible) {
						action_button.SetImageResource (Resource.Drawable.downloaded);
					} else {
						action_button.Visibility = ViewStates.Gone;
					}

					break;

				default:
					action_button.Visibility = ViewStates.Gone;
					break;
				}
			}
		}
		
		/// <summary>
		/// Uses LinearLayout parameters with wrap-content height, so it applies when the row sits
		/// inside a LinearLayout.
		/// </summary>
		public void SetWidth (int width)
		{
			LayoutParameters = new LinearLayout.LayoutParams (width, ViewGroup.LayoutParams.WrapContent);
		}

		/// <summary>
		/// Found by id in SetupResources; each stays null when the inflated layout has no matching
		/// view.
		/// </summary>
		private AsyncImageView image_view;
		private LinearLayout primary_container;
		private TextView primary_textview;
		private TextView explicit_textview;
		private TextView secondary_textview;
		private TextView tertiary_textview;
		private ProgressBar progress_bar;
		private ImageButton action_button;
	}
}
