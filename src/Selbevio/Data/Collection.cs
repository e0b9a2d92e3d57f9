/*
 * Keeps the user's collection as one set of object keys, plus a second set of keys whose add or
 * remove is still in flight. Both sets are guarded by a lock on the key set. Load replaces the
 * whole key set from the service's answer. Change marks a key pending, calls the service, and on
 * the answer clears the mark and reloads. CollectionChanged is raised at each step so that views
 * can redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hyena.Json;

namespace Selbevio.Data
{
    // What a user has in their collection: the keys of its tracks, albums and artists, and the
    // playlists the user follows.
    public class Collection
    {
        readonly User user;
        /// <summary>
        /// Keys of every object type share this one set, so Contains and IsSubscribed do the same
        /// lookup.
        /// </summary>
        readonly HashSet<ObjectKey> keys = new HashSet<ObjectKey> ();
        readonly HashSet<ObjectKey> pending = new HashSet<ObjectKey> ();

        public Collection (User user)
        {
            this.user = user;
        }

        public event EventHandler CollectionChanged;

        public bool Contains (Source source)
        {
            // Locked because Load clears and refills the set, and a reader must not see it
            // half-built.
            lock (keys)
                return keys.Contains (source.ObjectKey);
        }

        public bool IsSubscribed (Playlist playlist)
        {
            return Contains (playlist);
        }

        public bool IsPending (ObjectKey key)
        {
            lock (keys)
                return pending.Contains (key);
        }

        internal void Load (JsonObject json)
        {
            lock (keys) {
                keys.Clear ();
                // The four lists merge into one set, so a key listed twice is kept once.
                foreach (var name in new [] { "tracks", "albums", "artists", "playlists" })
                    keys.UnionWith (json.GetKeys (name));
            }
            // Raised after the lock is released, so handlers run without holding it.
            OnChanged ();
        }

        // Adds or removes a source through the service; its button shows Loading meanwhile.
        public void Change (Source source, bool add, Action<bool> done = null)
        {
            lock (keys)
                pending.Add (source.ObjectKey);
            OnChanged ();
            // The pending mark is removed before Load, so the event Load raises already shows the
            // final state. On a failed answer the old keys stay and only the mark is cleared, and
            // done gets false.
            Session.WebService.ChangeCollection (result => {
                lock (keys)
                    pending.Remove (source.ObjectKey);
                if (result.Result != null)
                    Load (result.Result);
                else
                    OnChanged ();
                if (done != null)
                    done (result.Result != null);
            }, user.ObjectKey, source.ObjectKey, add);
        }

        void OnChanged ()
        {
            var handler = CollectionChanged;
            if (handler != null)
                handler (this, EventArgs.Empty);
        }
    }

    public enum PlaylistInvolvement
    {
        Owned,
        Collaborating,
        Subscribed
    }

    public class PlaylistGroup
    {
        public PlaylistGroup (PlaylistInvolvement involvement, string title, IList<Playlist> playlists)
        {
            Involvement = involvement;
            Title = title;
            Playlists = playlists;
        }

        public PlaylistInvolvement Involvement { get; private set; }
        public string Title { get; private set; }
        public IList<Playlist> Playlists { get; private set; }
    }

    // An album recommended to the user, because of an album of theirs, or for its popularity.
    public class RecommendedAlbum : ObjectModel
    {
        public RecommendedAlbum (Album album, Album similarToArtist) : base (album.ObjectKey)
        {
            Album = album;
            SimilarToArtist = similarToArtist;
            Name = album.Name;
        }

        public Album Album { get; private set; }
        public Album SimilarToArtist { get; private set; }
    }

    // Search results by type: what has been loaded of each, and how many there are.
    public class SplitSearchResult
    {
        public SplitSearchResult ()
        {
            Groups = new Dictionary<Type, Models.ListModel<ObjectModel>> ();
            Counts = new Dictionary<Type, long> ();
        }

        public IDictionary<Type, Models.ListModel<ObjectModel>> Groups { get; private set; }
        public IDictionary<Type, long> Counts { get; private set; }
    }
}
