/*
 * Shows search results split by type as sections of the multi-type adapter, taking each type's
 * loaded list and total count from one SplitSearchResult. Each result row is filled with
 * type-specific primary, secondary and tertiary lines.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Localization;

namespace Selbevio.UI.Android.Adapters
{
	public class SearchResultsListAdapter : MultiTypeListAdapter
	{
		public SearchResultsListAdapter (Context context, IList<Type> types, SplitSearchResult results) : base (context, types)
		{
			this.results = results;
			// The base constructor has already run, so `results` must be stored before
			// SetupDisplayedResults calls the data methods that read it.
			SetupDisplayedResults ();
		}

		/// <summary>
		/// Artists and tracks are shown without an icon. Album rows show the release date in "MMM
		/// d, yyyy" form joined by " - " to the song count text. Models of none of these types get
		/// no secondary line.
		/// </summary>
		protected override void PopulateView (ObjectModel model, ListItemView view)
		{
			var source = model as Source;
			var artist = model as Artist;
			var album = model as Album;
			var track = model as Track;
			var playlist = model as Playlist;
			var user = model as User;
			
			string primary = null;
			string secondary = null;
			string tertiary = null;
			Uri icon_uri = model.IconUri; // we won't want to see the icon on artists
			
			if (artist != null) {
				icon_uri = null;
				primary = artist.Name;
				secondary = SelbevioCatalog.GetAlbumCountString ((int)artist.AlbumCount);
			} else if (album != null) {
				primary = album.Name;
				secondary = album.ArtistName;
				tertiary = Vernacular.Catalog.Format ("{0} - {1}", album.ReleaseDate.ToString ("MMM d, yyyy"), SelbevioCatalog.GetSongCountString (album.Tracks.Count));	
			} else if (track != null) {
				icon_uri = null;
				primary = track.Name;
				secondary = Vernacular.Catalog.Format ("{0} - {1}", track.ArtistName, track.AlbumName);
			} else if (playlist != null) {
				primary = playlist.Name;
				secondary = playlist.OwnerName;
				tertiary = SelbevioCatalog.GetSongCountString ((int)playlist.Length);
			} else if (user != null) {
				primary = user.Name;
				secondary = user.Location;
			} else {
				// Clearing the source makes SetSource reset progress, action button, explicit
				// badge and availability for unrecognised models.
				source = null;
				primary = model.Name;
			}
			
			view.SetImageUri (icon_uri);
			view.SetText (primary, secondary, tertiary);
			view.SetSource (source);
		}

		protected override void GetMoreResultsStrings (Type type, long count, out string title, out string description)
		{
			title = SelbevioCatalog.GetShowMoreResultsTitle (type);
			description = SelbevioCatalog.GetShowMoreResultsDescription (type, (int)count);
		}

		protected override ListModel<ObjectModel> GetListModelForType (Type type)
		{
			return results.Groups [type];
		}

		protected override ObjectModel GetObjectEntry (Type type, int offset)
		{
			var list = GetListModelForType (type);
			// A type with no group list behaves as an empty section here and in GetSizeForType.
			return (list == null) ? null : list [offset];
		}

		protected override long GetCountForType (Type type)
		{
			// The total count can exceed the loaded list size; that difference produces the More
			// row.
			return results.Counts [type];
		}

		protected override long GetSizeForType (Type type)
		{
			var list = GetListModelForType (type);
			return (list == null) ? 0 : list.Count;
		}

		private SplitSearchResult results;
	}
}
