/*
 * Shows one user's profile as a list header above a list of navigation destinations, acting as the
 * view side of a presenter. OnCreate inflates the header, caches its widgets and wires focus
 * colouring, then creates a UserPresenter from the "key" intent extra. The presenter drives the
 * screen through the IUserView setters and subscribes to the explicit interface events, which
 * forward straight to the header widgets' Click events. The list stays empty until
 * SetNavigationList installs an adapter over the given destination types.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Graphics;
using Android.Views;
using Android.Content.PM;
using Selbevio.Data;
using Selbevio.UI;
using Selbevio.UI.Views;
using Selbevio.UI.Presenters;
using Selbevio.UI.Android;

namespace Selbevio.Activities
{
	[Activity (
		Label = "@string/user",
		ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden | ConfigChanges.FontScale,
		WindowSoftInputMode = SoftInput.AdjustResize
	)]
	public class UserActivity :
		BaseListActivity<Type, TextView>,
		IUserView
	{
		private ListItemView item_view;
		private Button follow_button;
		private View songs_layout;
		private View playlists_layout;
		private View followers_layout;
		private View following_layout;
		private TextView follows_text;
		private TextView songs_text;
		private TextView playlists_text;
		private TextView followers_text;
		private TextView following_text;
		
		/// <summary>
		/// Picks the focused or the normal text colour resource, so a count is highlighted while
		/// its surrounding layout holds focus and reverts when focus leaves.
		/// </summary>
		private void SetTextFocusColors (TextView view, bool hasFocus)
		{
			var colorId = hasFocus
				? Resource.Color.focused_text
				: Resource.Color.text;
			
			view.SetTextColor (this.Resources.GetColor (colorId));
		}
		
		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);
			
			var inflater = this.GetSystemService ("layout_inflater") as LayoutInflater;

			// Inflated with a null parent, the header joins the list only through AddHeaderView,
			// which makes it scroll as the list's first row.
			var header_view = inflater.Inflate (Resource.Layout.user_header, null);

			(this.AdapterView as ListView).AddHeaderView (header_view);
			
			item_view = header_view.FindViewById<ListItemView> (Resource.Id.user_item);
			follow_button = header_view.FindViewById<Button> (Resource.Id.follow_button);
			follows_text = header_view.FindViewById<TextView> (Resource.Id.follows_text);
			songs_layout = header_view.FindViewById<View> (Resource.Id.songs_layout);
			songs_text = header_view.FindViewById<TextView> (Resource.Id.songs_text);
			// Each of the four count layouts recolours only its own text view when its focus
			// changes.
			songs_layout.FocusChange += (sender, e) => {
				SetTextFocusColors (songs_text, e.HasFocus);
			};
			playlists_layout = header_view.FindViewById<View> (Resource.Id.playlists_layout);
			playlists_text = header_view.FindViewById<TextView> (Resource.Id.playlists_text);
			playlists_layout.FocusChange += (sender, e) => {
				SetTextFocusColors (playlists_text, e.HasFocus);
			};
			followers_layout = header_view.FindViewById<View> (Resource.Id.followers_layout);
			followers_text = header_view.FindViewById<TextView> (Resource.Id.followers_text);
			followers_layout.FocusChange += (sender, e) => {
				SetTextFocusColors (followers_text, e.HasFocus);
			};
			following_layout = header_view.FindViewById<View> (Resource.Id.following_layout);
			following_text = header_view.FindViewById<TextView> (Resource.Id.following_text);
			following_layout.FocusChange += (sender, e) => {
				SetTextFocusColors (following_text, e.HasFocus);
			};

			// The presenter is created last, after every widget field is assigned, because the
			// IUserView setters and events dereference those fields; a missing "key" extra passes
			// null to UserPresenter.
			var key = Intent.GetStringExtra ("key");
			this.presenters.Add (new UserPresenter (key, this));
		}
		
		public void SetLoading (bool is_loading)
		{
			this.State = is_loading
				? ListViewState.Loading
				: ListViewState.Loaded;
		}
		
		public void SetImageUri (Uri uri)
		{
			item_view.SetImageUri (uri);
		}
		
		public void SetUser (string name, string location)
		{
			item_view.SetText (name, location);
		}

		public void SetFollow (bool visible, string text)
		{
			// Gone, unlike Invisible, also frees the button's space in the header layout; the text
			// is still assigned while the button is hidden.
			follow_button.Visibility = (visible) ? ViewStates.Visible : ViewStates.Gone;
			follow_button.Text = text;
		}

		public void SetFollows (bool visible, string text)
		{
			follows_text.Visibility = (visible) ? ViewStates.Visible : ViewStates.Gone;
			follows_text.Text = text;
		}
		
		public void SetCollectionCount (long songs, long playlists)
		{
			songs_text.Text = songs.ToString ();
			playlists_text.Text = playlists.ToString ();
		}

		public void SetFollowerCount (long followers, long following)
		{
			followers_text.Text = followers.ToString ();
			following_text.Text = following.ToString ();
		}

		public void SetNavigationList (params Type[] destinations)
		{
			// Each call builds a new adapter over the destination types and replaces the list's
			// current adapter, so only the latest destinations are shown.
			var adapter = new Selbevio.UI.Android.Adapters.UserListAdapter (this, destinations);
			
			adapter.ItemActivated += adapter_ItemActivated;
			adapter.ItemActionActivated += adapter_ItemActionActivated;
			
			this.Adapter = adapter;
		}
		
		#region IUserView implementation
		
		/// <summary>
		/// These events have no backing delegate: adding or removing a handler goes straight to the
		/// widget's Click event, so they work only after OnCreate has assigned the widgets.
		/// </summary>
		event EventHandler IUserView.FollowActivated {
			add { follow_button.Click += value; }
			remove { follow_button.Click -= value; }
		}
		
		event EventHandler IUserView.SongsActivated {
			add { songs_layout.Click += value; }
			remove { songs_layout.Click -= value; }
		}

		event EventHandler IUserView.PlaylistsActivated {
			add { playlists_layout.Click += value; }
			remove { playlists_layout.Click -= value; }
		}

		event EventHandler IUserView.FollowersActivated {
			add { followers_layout.Click += value; }
			remove { followers_layout.Click -= value; }
		}

		event EventHandler IUserView.FollowingActivated {
			add { following_layout.Click += value; }
			remove { following_layout.Click -= value; }
		}
		
		#endregion
	}
}
