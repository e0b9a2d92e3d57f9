/*
 * Turns a source into the actions it offers and carries out those that need more than one
 * navigation. Actions chooses entries by the source's type, by whether a user is signed in and by
 * whether an offline store exists. The callbacks it returns call Play, ToggleCollection, the
 * offline store or the navigation manager only when chosen, and they read the collection state at
 * that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selbevio.Data.Models;
using Selbevio.Player;
using Selbevio.UI;
using Selbevio.UI.Views;
using Vernacular;

namespace Selbevio.Data.Contexts
{
    // What the user can do with a source: play it, keep it in the collection, add it to a
    // playlist, sync it to the device, go to its artist or album. A context menu offers these.
    public static class SourceContext
    {
        public static void Play (Source source, IList<ObjectKey> tracks, int index, bool shuffle = false)
        {
            // A null or empty track list is ignored: nothing is loaded and the player is not
            // opened.
            if (tracks == null || tracks.Count == 0)
                return;
            SelbevioPlayerFrontend.LoadSource (source, tracks, index, shuffle);
            NavigationManager.Navigate (typeof (IPlayerView));
        }

        // A playlist the user owns is theirs already: it has no collection action.
        public static void ToggleCollection (Source source)
        {
            var user = Session.CurrentUser;
            // Passes the opposite of the current membership, so each call flips it; with no user
            // signed in, nothing happens.
            if (user != null && !Owns (user, source))
                user.Collection.Change (source, !user.Collection.Contains (source));
        }

        static bool Owns (User user, Source source)
        {
            var playlist = source as Playlist;
            return playlist != null && playlist.OwnerKey == user.ObjectKey;
        }

        public static IList<KeyValuePair<string, Action>> Actions (Source source)
        {
            var actions = new List<KeyValuePair<string, Action>> ();
            Action<string, Action> add = (title, action) => actions.Add (new KeyValuePair<string, Action> (title, action));
            // Play starts from the first track, unshuffled.
            if (source.CanStream && source.PlayableKeys.Count > 0)
                add (Catalog.GetString ("Play"), () => Play (source, source.PlayableKeys, 0));
            var user = Session.CurrentUser;
            // Artists get no collection, playlist or sync entries.
            if (user != null && !(source is Artist)) {
                // An owned playlist gets neither collection entry; other sources get Remove or Add
                // according to their membership when the list is built.
                if (!Owns (user, source) && user.Collection.Contains (source))
                    add (Catalog.GetString ("Remove from Collection"), () => ToggleCollection (source));
                else if (!Owns (user, source))
                    add (Catalog.GetString ("Add to Collection"), () => ToggleCollection (source));
                if (!(source is Playlist))
                    add (Catalog.GetString ("Add to Playlist"), () => NavigationManager.Navigate (typeof (IAddToPlaylistView), source));
            }
            var store = Session.OfflineStore;
            if (store != null && !(source is Artist)) {
                if (store.IsSynced (source))
                    add (Catalog.GetString ("Remove from Mobile"), () => store.RemoveSource (source));
                else
                    add (Catalog.GetString ("Sync to Mobile"), () => store.AddSource (source));
            }
            var track = source as Track;
            var album = source as Album;
            // Only tracks and albums point to an artist; for any other source, or a missing key,
            // this stays Empty and no Go to Artist entry is added.
            var artist = track != null ? track.ArtistKey : album != null ? album.ArtistKey : ObjectKey.Empty;
            if (artist != ObjectKey.Empty)
                add (Catalog.GetString ("Go to Artist"), () => NavigationManager.Navigate (ModelFactory.GetInstance (artist)));
            // Only tracks offer Go to Album, and only when they have an album key.
            if (track != null && track.AlbumKey != ObjectKey.Empty)
                add (Catalog.GetString ("Go to Album"), () => NavigationManager.Navigate (ModelFactory.GetInstance (track.AlbumKey)));
            return actions;
        }
    }
}
