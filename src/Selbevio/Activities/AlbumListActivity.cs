/*
 * Lists albums for the context and user keys passed in the intent, optionally limited to synced
 * items. A footer holding a single button is inflated once in OnCreate, and SetMoreButton then
 * shows or hides it. The button's Click event is exposed as the view interface's
 * MoreFromArtistActivated event, so subscribers attach directly to the button.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Hyena;

using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Player;
using Selbevio.UI;
using Selbevio.UI.Android;
using Selbevio.UI.Android.Adapters;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;

namespace Selbevio.Activities
{
	[Activity (Label = "@string/album_list", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize, WindowSoftInputMode = SoftInput.AdjustPan)]
	public class AlbumListActivity : BaseListModelActivity<Album, ListItemView>, IAlbumListView, IAlbumsInCollectionListView
	{
		private Button more_button;
		private View footer;

		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			var contextKey = this.Intent.GetStringExtra (NavigationManager.EXTRAS_KEY);
			var userKey = this.Intent.GetStringExtra (NavigationManager.EXTRAS_USER_KEY);
			// Convert.ToBoolean gives false for a missing extra, parses "true" and "false" in any
			// case, and throws FormatException for any other text.
			var syncedOnly = Convert.ToBoolean (this.Intent.GetStringExtra (NavigationManager.EXTRAS_SYNCED_ONLY));

			// The footer and button are built before the presenter is added, because subscribing
			// to MoreFromArtistActivated while more_button is null would throw.
			this.footer = LayoutInflater.Inflate (Resource.Layout.listview_footer_plain, null);
			more_button = footer.FindViewById<Button> (Resource.Id.button);

			presenters.Add (new AlbumListPresenter (contextKey, userKey, syncedOnly, this));
		}

		protected override BaseListModelAdapter<Album, ListItemView> GetAdapter (ListModel<Album> list)
		{
			return new AlbumListAdapter (this, list);
		}

		event EventHandler IAlbumsInCollectionListView.MoreFromArtistActivated
		{
			add {
				more_button.Click += value;
			}
			remove {
				more_button.Click -= value;
			}
		}

		public void SetMoreButton (bool visible, string title)
		{
			var listView = this.AdapterView as ListView;
			if (listView == null) {
				return;
			}
			if (visible) {
				more_button.Text = title;
				// Checking FooterViewsCount keeps the footer from being added twice or removed
				// when it is absent; with only this footer, the count is 0 or 1.
				if (listView.FooterViewsCount == 0) {
					listView.AddFooterView (footer);
				}
			} else {
				if (listView.FooterViewsCount == 1) {
					listView.RemoveFooterView (footer);
				}
			}
			// Clearing the adapter and setting it again makes the list rebind, so it picks up the
			// footer change.
			if (this.Adapter != null) {
				var la = this.Adapter;
				this.Adapter = null;
				this.Adapter = la;
			}
		}
	}
}
