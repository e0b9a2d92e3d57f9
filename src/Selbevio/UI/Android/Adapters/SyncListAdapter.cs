/*
 * Lists sources for syncing, each row showing the icon, the name, a type-dependent secondary line,
 * and the sync and action state taken from the source.
 */
using Android.Content;
using Android.Views;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Localization;

namespace Selbevio.UI.Android.Adapters
{
	public class SyncListAdapter : BaseListModelAdapter<Source, ListItemView>
	{
		public SyncListAdapter (Context context, ListModel<Source> list) : base (context, list)
		{
		}
		
		protected override ListItemView CreateView (View.IOnClickListener activated_listener, View.IOnClickListener action_activated_listener)
		{
			return new ListItemView (context, activated_listener, action_activated_listener);
		}
		
		protected override void PopulateView (Source model, ListItemView view)
		{
			view.SetImageUri (model.IconUri);
			view.SetText (model.Name, GetSecondary (model));
			// Passing a null context source leaves the collection state to the source alone.
			view.SetSource (model, null);
		}
		
		/// <summary>
		/// Tracks and albums give their artist name and playlists give their owner; any other
		/// source returns null, and SetText then hides the secondary line.
		/// </summary>
		private string GetSecondary (Source source)
		{
			var track = source as Track;
			var album = source as Album;
			var playlist = source as Playlist;
			
			if (track != null) {
				return track.ArtistName;
			} else if (album != null) {
				return album.ArtistName;
			} else if (playlist != null) {
				return playlist.OwnerName;
			}
			
			return null;
		}
	}
}
