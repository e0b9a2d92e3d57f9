/*
 * Renders mixed chart entries with up to three text lines chosen by model type, plus icon and
 * collection state.
 */
using System.Collections;
using Android.Content;
using Android.Views;
using Selbevio.Data;
using Selbevio.Data.Models;

namespace Selbevio.UI.Android.Adapters
{
	public class TopChartsListAdapter : BaseListModelAdapter<ObjectModel, ListItemView>
	{
		public TopChartsListAdapter (Context context, ListModel<ObjectModel> list) : base (context, list)
		{
		}
		
		protected override ListItemView CreateView (View.IOnClickListener activated_listener, View.IOnClickListener action_activated_listener)
		{
			return new ListItemView (context, activated_listener, action_activated_listener);
		}
		
		protected override void PopulateView (ObjectModel model, ListItemView view)
		{
			var artist = model as Artist;
			var album = model as Album;
			var track = model as Track;
			var playlist = model as Playlist;

			string primary = null;
			string secondary = null;
			string tertiary = null;
			
			if (artist != null) {
				primary = artist.Name;
				secondary = Localization.SelbevioCatalog.GetAlbumCountString ((int)artist.AlbumCount);
			} else if (album != null) {
				primary = album.Name;
				secondary = album.ArtistName;
				
				// The cast to ICollection lets the loaded Tracks and the TrackKeys share one
				// expression; keys are counted only when Tracks is null, and with both null no
				// tertiary line is shown.
				var tracks = (ICollection)album.Tracks ?? album.TrackKeys;
				if (tracks != null) {
					tertiary = Localization.SelbevioCatalog.GetSongCountString (tracks.Count);
				}
			} else if (track != null) {
				primary = track.Name;
				secondary = track.ArtistName;
				tertiary = track.AlbumName;
			} else if (playlist != null) {
				primary = playlist.Name;
				secondary = playlist.OwnerName;
				tertiary = Localization.SelbevioCatalog.GetSongCountString ((int)playlist.Length);
			} else {
				primary = model.Name;
			}
			
			view.SetImageUri (model.IconUri);
			view.SetText (primary, secondary, tertiary);
			// Models that are not sources pass null, which resets the row's progress and action
			// button.
			view.SetSource (model as Source);
		}
	}
}
