/*
 * Feeds an artist's page with two sections, albums then tracks, on top of MultiTypeListAdapter.
 * The base class calls the overrides here for section sizes, entries, headers and "more results"
 * text. A null album or track list counts as empty. Album rows show name, artist, and a release
 * date with a song count; track rows show name, artist and album name.
 */
using System;
using System.Linq;
using System.Text;

using Android.Content;

using Vernacular;

using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Localization;
using Selbevio.UI.Android;

namespace Selbevio.UI.Android.Adapters
{
  public class ArtistAdapter : MultiTypeListAdapter
  {
    private ListModel<Album> albums;
    private ListModel<Track> tracks;

    public ArtistAdapter (Context context, ListModel<Album> albums, ListModel<Track> tracks) : base ( context, new Type[] { typeof (Album), typeof (Track) })
    {
      // Both lists are stored before SetupDisplayedResults, so any size or entry override it
      // reaches already sees them.
      this.albums = albums;
      this.tracks = tracks;
      SetupDisplayedResults ();
    }

    protected override void PopulateView (ObjectModel model, ListItemView view)
    {
      var album = model as Album;
      var track = model as Track;
      String title = null;
      String subtitle = null;
      String description = null;
      // Albums and tracks keep their Source cast for the row; other models get a null source and
      // only their name.
      Source artwork_source = model as Source;

      if (album != null) {
        title = album.Name;
        subtitle = album.ArtistName;
        // For example, in an English culture a release on 5 March 2012 with 12 tracks reads "Mar
        // 5, 2012 - " followed by the song-count text for 12.
        description = Catalog.Format ("{0} - {1}",
          album.ReleaseDate.ToString ("MMM d, yyyy"),
          SelbevioCatalog.GetSongCountString (album.Tracks.Count));
      } else if (track != null) {
        title = track.Name;
        subtitle = track.ArtistName;
        description = track.AlbumName;
      } else {
        artwork_source = null;
        title = model.Name;
      }

      view.SetImageUri (model.IconUri);
      view.SetSource (artwork_source);
      view.SetText (title, subtitle, description);
    }

    protected override void GetMoreResultsStrings (Type type, long count, out string title, out string description)
    {
      title = SelbevioCatalog.GetShowMoreResultsTitle (type);

      if (type == typeof (Album)) {
        description = SelbevioCatalog.GetAlbumCountString ((int) count);
      } else if (type == typeof(Track)) {
        description = SelbevioCatalog.GetSongCountString ((int) count);
      } else {
        description = null;
      }
    }

    /// <summary>
    /// The reported count equals the number of items held, so the more-results text counts only
    /// loaded entries.
    /// </summary>
    protected override long GetCountForType (Type type)
    {
      return GetSizeForType (type);
    }

    protected override long GetSizeForType (Type type)
    {
      if (type == typeof (Album)) {
        return albums == null ? 0 : albums.Count;
      } else if (type == typeof (Track)) {
        return tracks == null ? 0 : tracks.Count;
      }

      return 0;
    }

    /// <summary>
    /// Copies the section's entries into a new list in order; a null source list yields an empty
    /// list.
    /// </summary>
    protected override ListModel<ObjectModel> GetListModelForType (Type type)
    {
      ListModel<ObjectModel> list = new ListModel<ObjectModel> ();

      for (int i = 0; i < GetSizeForType (type); i++) {
        list.Add (GetObjectEntry (type, i));
      }

      return list;
    }

    protected override ObjectModel GetObjectEntry (Type type, int offset)
    {
      if (type == typeof (Album)) {
        if (albums != null) {
          return albums[offset];
        }

        return null;
      } else if (type == typeof (Track)) {
        if (tracks != null) {
          return tracks[offset];
        }

        return null;
      }

      return null;
    }

    protected override string GetHeaderTitle (Type type)
    {
      if (type == typeof (Album)) {
        return Catalog.GetString ("Top Albums");
      } else if (type == typeof (Track)) {
        return Catalog.GetString ("Top Songs");
      }

      // Types other than Album and Track fall back to the base header.
      return base.GetHeaderTitle (type);
    }
  }
}
