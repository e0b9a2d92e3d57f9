/*
 * Adapters that fill a ListItemView from artists, albums, tracks, mixed models and grouped
 * playlists. Most subclasses only choose the view type and the lines of text. TrackListAdapter
 * also passes a source context to each row. PlayerListAdapter marks the row at the player's
 * current index. PlaylistsListAdapter builds a flat row list of headers and playlists once, when
 * constructed, and its header rows are neither enabled nor recycled.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Localization;
using Selbevio.Player;

namespace Selbevio.UI.Android.Adapters
{
    // Artists of a collection.
    public class CollectionListAdapter : BaseListModelAdapter<Artist, ListItemView>
    {
        public CollectionListAdapter (Context context, ListModel<Artist> list) : base (context, list)
        {
        }

        protected override ListItemView CreateView (View.IOnClickListener activated_listener, View.IOnClickListener action_activated_listener)
        {
            return new ListItemView (context, activated_listener, action_activated_listener);
        }

        protected override void PopulateView (Artist artist, ListItemView view)
        {
            // Artists get no image; a null URI clears any image left on a recycled view.
            view.SetImageUri (null);
            // The album count is cast to int for the count string.
            view.SetText (artist.Name, SelbevioCatalog.GetAlbumCountString ((int) artist.AlbumCount));
            view.SetSource (artist);
        }
    }

    // Albums, with their artist and song count.
    public class AlbumListAdapter : BaseListModelAdapter<Album, ListItemView>
    {
        public AlbumListAdapter (Context context, ListModel<Album> list) : base (context, list)
        {
        }

        protected override ListItemView CreateView (View.IOnClickListener activated_listener, View.IOnClickListener action_activated_listener)
        {
            return new ListItemView (context, activated_listener, action_activated_listener);
        }

        protected override void PopulateView (Album album, ListItemView view)
        {
            view.SetImageUri (album.IconUri);
            // An album with no track key list shows a count of 0.
            view.SetText (album.Name, album.ArtistName, SelbevioCatalog.GetSongCountString (album.TrackKeys == null ? 0 : album.TrackKeys.Count));
            view.SetSource (album);
        }
    }

    // New releases, with their release date.
    public class NewReleasesListAdapter : AlbumListAdapter
    {
        public NewReleasesListAdapter (Context context, ListModel<Album> list) : base (context, list)
        {
        }

        protected override void PopulateView (Album album, ListItemView view)
        {
            base.PopulateView (album, view);
            // The base fills the image and source first; this call then replaces the text so the
            // third line is the release date, formatted with the current culture's month name.
            view.SetText (album.Name, album.ArtistName, album.ReleaseDate.ToString ("MMM d, yyyy"));
        }
    }

    // A source's tracks: their artist when the tracks are of several, else their album.
    public class TrackListAdapter : BaseListModelAdapter<Track, ListItemView>
    {
        Source source_context;
        bool display_artists;

        public TrackListAdapter (Context context, ListModel<Track> list, Source sourceContext, bool displayArtists) : base (context, list)
        {
            source_context = sourceContext;
            display_artists = displayArtists;
        }

        // The list, for a source that may be another: its tracks show what that source implies.
        public void UpdateList (ListModel<Track> list, Source sourceContext, bool displayArtists)
        {
            // The context and flag are set before the refresh, because the refresh repopulates
            // rows from them.
            source_context = sourceContext;
            display_artists = displayArtists;
            UpdateList (list);
        }

        protected override ListItemView CreateView (View.IOnClickListener activated_listener, View.IOnClickListener action_activated_listener)
        {
            return new ListItemView (context, activated_listener, action_activated_listener);
        }

        protected override void PopulateView (Track track, ListItemView view)
        {
            view.SetImageUri (null);
            // The second line is the artist when the tracks span several artists, otherwise the
            // album.
            view.SetText (track.Name, display_artists ? track.ArtistName : track.AlbumName);
            // The row keeps the source it was listed under, not only the track.
            view.SetSource (track, source_context);
        }
    }

    // The player's play sequence; the track playing is selected.
    public class PlayerListAdapter : TrackListAdapter
    {
        public PlayerListAdapter (Context context, ListModel<Track> list, Source sourceContext, bool displayArtists)
            : base (context, list, sourceContext, displayArtists)
        {
        }

        protected override ListItemView CreateView (View.IOnClickListener activated_listener, View.IOnClickListener action_activated_listener)
        {
            return new PlayerListItemView (context, activated_listener, action_activated_listener);
        }

        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            var view = base.GetView (position, convertView, parent);
            // Set on every call, so recycled views lose a stale selection; with CurrentIndex -1 no
            // row is selected.
            view.Selected = position == SelbevioPlayerFrontend.CurrentIndex;
            return view;
        }
    }

    // Tracks played or to play: the queue, a history.
    public class PlaySequenceListAdapter : BaseListModelAdapter<ObjectModel, ListItemView>
    {
        public PlaySequenceListAdapter (Context context, ListModel<ObjectModel> list) : base (context, list)
        {
        }

        protected override ListItemView CreateView (View.IOnClickListener activated_listener, View.IOnClickListener action_activated_listener)
        {
            return new ListItemView (context, activated_listener, action_activated_listener);
        }

        protected override void PopulateView (ObjectModel model, ListItemView view)
        {
            var track = model as Track;
            view.SetImageUri (model.IconUri);
            // Models that are not tracks show only their name.
            view.SetText (model.Name, track == null ? null : track.ArtistName, track == null ? null : track.AlbumName);
            // The cast gives null for models that are not a Source.
            view.SetSource (model as Source);
        }
    }

    // What is played most: albums and artists, in a grid.
    public class HeavyRotationListAdapter : BaseListModelAdapter<ObjectModel, ListItemView>
    {
        public HeavyRotationListAdapter (Context context, ListModel<ObjectModel> list) : base (context, list)
        {
        }

        protected override ListItemView CreateView (View.IOnClickListener activated_listener, View.IOnClickListener action_activated_listener)
        {
            // Rows get no click listeners and no source, so the grid tiles only display.
            return new ListItemView (context, null, null);
        }

        protected override void PopulateView (ObjectModel model, ListItemView view)
        {
            var album = model as Album;
            view.SetImageUri (model.IconUri);
            // Only albums get a second line, with their artist.
            view.SetText (model.Name, album == null ? null : album.ArtistName);
        }
    }

    // Playlists in groups under their titles: the user's own, collaborations, subscriptions.
    public class PlaylistsListAdapter : BaseListAdapter<Playlist, ListItemView>
    {
        /// <summary>
        /// One entry per row: a header has a null playlist, and a playlist row keeps its group.
        /// </summary>
        readonly List<KeyValuePair<PlaylistGroup, Playlist>> rows = new List<KeyValuePair<PlaylistGroup, Playlist>> ();
        readonly string owned_title;

        public PlaylistsListAdapter (Context context, IList<PlaylistGroup> groups, string ownedTitle = null) : base (context)
        {
            owned_title = ownedTitle;
            // Groups without playlists get no header. Example: Owned with 2, Collaborations with
            // 0, Subscriptions with 1 gives header, 2 playlists, header, 1 playlist, 5 rows.
            foreach (var group in groups.Where (g => g.Playlists.Count > 0)) {
                rows.Add (new KeyValuePair<PlaylistGroup, Playlist> (group, null));
                rows.AddRange (group.Playlists.Select (p => new KeyValuePair<PlaylistGroup, Playlist> (group, p)));
            }
        }

        public override int Count { get { return rows.Count; } }

        /// <summary>
        /// Header positions give null.
        /// </summary>
        public override Playlist this [int position] { get { return rows [position].Value; } }

        // Headers (0) and playlists (1).
        public override int GetItemViewType (int position)
        {
            return rows [position].Value == null ? 0 : 1;
        }

        /// <summary>
        /// Only playlist rows can be clicked or selected.
        /// </summary>
        public override bool IsEnabled (int position)
        {
            return GetItemViewType (position) == 1;
        }

        protected virtual PlaylistInvolvement GetInvolvement (int position)
        {
            return rows [position].Key.Involvement;
        }

        public override View GetView (int position, View convertView, ViewGroup parent)
        {
            if (GetItemViewType (position) == 0) {
                var involvement = GetInvolvement (position);
                // The title comes from the first group with the same involvement, so two groups
                // sharing one involvement both show the first group's title.
                var group = rows.First (r => r.Key.Involvement == involvement).Key;
                // Headers are new TextViews on every call; the owned title overrides the group's
                // title only for owned playlists, when one was given.
                return new TextView (context) { Text = involvement == PlaylistInvolvement.Owned && owned_title != null ? owned_title : group.Title };
            }
            // A recycled header is not a ListItemView, so the cast gives null and a fresh item
            // view is built.
            return base.GetView (position, convertView as ListItemView, parent);
        }

        protected override ListItemView CreateView (View.IOnClickListener activated_listener, View.IOnClickListener action_activated_listener)
        {
            return new ListItemView (context, activated_listener, action_activated_listener);
        }

        protected override void PopulateView (Playlist playlist, ListItemView view)
        {
            view.SetImageUri (playlist.IconUri);
            // The playlist length is cast to int for the song count string.
            view.SetText (playlist.Name, playlist.OwnerName, SelbevioCatalog.GetSongCountString ((int) playlist.Length));
            view.SetSource (playlist);
        }
    }
}
