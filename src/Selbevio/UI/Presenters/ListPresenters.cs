/*
 * Presenters for paged lists: a user's collection by artist and album, an album's or playlist's
 * songs, charts, new releases, heavy rotation, history, recommendations, followers and the play
 * queue. Each overrides LoadPage, which gets a start index, a count and a callback to answer. Most
 * forward to Page with a service method name. In synced-only mode, collection screens use
 * SyncedPage, with a function that builds the list from tracks stored on the device.
 * ScopedListPresenter adds a header scope button and reloads on change. Activating a row either
 * navigates, passing keys and the synced flag as string extras, or plays from the tapped position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Data.Contexts;
using Selbevio.Data.Models;
using Selbevio.Net;
using Selbevio.Player;
using Selbevio.UI.Views;
using Vernacular;

namespace Selbevio.UI.Presenters
{
    // A list whose header chooses its scope; a new scope reloads it.
    public abstract class ScopedListPresenter<T, TView> : ListPresenter<T, TView> where TView : class, IListModelView<T>, IHeaderedView where T : ObjectModel
    {
        protected ScopedListPresenter (TView view, ScopeAction [] scopes) : base (view)
        {
            // The first scope is the default, so scopes needs at least one entry. With exactly
            // one, no button is registered and no event is subscribed.
            Scope = scopes [0];
            if (scopes.Length > 1) {
                view.HeaderView.RegisterScopeButton (scopes, Scope);
                // A new scope replaces the whole list rather than one page.
                Action<ScopeAction> changed = scope => {
                    Scope = scope;
                    Reload ();
                };
                view.HeaderView.ScopeChanged += changed;
                OnDispose (() => view.HeaderView.ScopeChanged -= changed);
            }
        }

        protected ScopeAction Scope { get; private set; }

        protected static string ScopeName (ScopeAction scope)
        {
            // Sent to the service as the enum name in lower case, so ScopeAction.Tracks becomes
            // "tracks".
            return scope.ToString ().ToLowerInvariant ();
        }
    }

    // The artists in a user's collection, or only those of the sources synced to the device.
    public class CollectionPresenter : ScopedListPresenter<Artist, ICollectionView>
    {
        readonly ObjectKey user;

        public CollectionPresenter (string userKey, ICollectionView view)
            : base (view, new [] { ScopeAction.AllTracks, ScopeAction.SyncedOnly })
        {
            // The user is set before Reload, because LoadPage reads it.
            user = UserKey (userKey);
            Reload ();
        }

        bool SyncedOnly { get { return Scope == ScopeAction.SyncedOnly; } }

        protected override void LoadPage (int start, int count, SelbevioResultCallback<ListModel<Artist>> callback)
        {
            var args = SelbevioService.Args ("user", user);
            if (!SyncedOnly) {
                Page ("getArtistsInCollection", args, start, count, callback, true);
                return;
            }
            // In synced mode the service is narrowed to the synced sources' keys. SyncedPage also
            // gets a local builder: one artist per ArtistKey, ordered by name, with albumCount the
            // number of distinct AlbumKeys. Five local songs from two albums give albumCount 2.
            args ["keys"] = SyncedKeys ();
            SyncedPage ("getArtistsInCollection", args, start, count, () => SyncedTracks ().GroupBy (t => t.ArtistKey).OrderBy (g => g.First ().ArtistName)
                .Select (g => ModelFactory.Copy<Artist> (new JsonObject {
                    { "key", g.Key.ToString () }, { "name", g.First ().ArtistName }, { "albumCount", g.Select (t => t.AlbumKey).Distinct ().Count () }
                })), callback, true);
        }

        // The synced tracks whose files are here.
        internal static IEnumerable<Track> SyncedTracks ()
        {
            var store = Session.OfflineStore;
            // With no offline store the result is an empty array, not null. Tracks whose local
            // file is missing are left out even when the store lists them.
            return store == null ? new Track [0] : store.Tracks.Where (k => Local.AudioStore.GetLocalFile (k) != null).Select (k => ModelFactory.GetInstance<Track> (k));
        }

        // The synced sources' keys, by which the service narrows the collection.
        internal static string SyncedKeys ()
        {
            var store = Session.OfflineStore;
            // The keys are comma-joined, so two sources give "k1,k2"; with no store the result is
            // an empty string.
            return store == null ? "" : String.Join (",", store.Sources.Select (s => s.ObjectKey.ToString ()));
        }

        protected override string EmptyText {
            // Only the synced scope has its own empty message.
            get { return SyncedOnly ? Catalog.GetString ("You haven't synced any songs to play offline.") : base.EmptyText; }
        }

        protected override void OnCollectionChanged (object sender, ListModel<Artist> changed)
        {
            // Any change to the collection reloads from the start instead of patching the list.
            Reload ();
        }

        protected override void OnItemActivated (object sender, int index, Artist artist)
        {
            // The synced flag travels as "True" or "False", so the album list opens in the same
            // scope.
            NavigationManager.Navigate (typeof (IAlbumListView), new Dictionary<string, string> {
                { NavigationManager.EXTRAS_KEY, artist.ObjectKey.ToString () },
                { NavigationManager.EXTRAS_USER_KEY, user.ToString () },
                { NavigationManager.EXTRAS_SYNCED_ONLY, SyncedOnly.ToString () }
            });
        }
    }

    // An artist's albums in a user's collection, and a way to the artist's page.
    public class AlbumListPresenter : ListPresenter<Album, IAlbumsInCollectionListView>
    {
        readonly ObjectKey artist, user;
        readonly bool synced_only;

        public AlbumListPresenter (string artistKey, string userKey, bool syncedOnly, IAlbumsInCollectionListView view) : base (view)
        {
            artist = new ObjectKey (artistKey);
            user = UserKey (userKey);
            synced_only = syncedOnly;
            // Opens the artist's page through DestinationFor.
            EventHandler more = (sender, e) => NavigationManager.Navigate (ModelFactory.GetInstance (artist));
            view.MoreFromArtistActivated += more;
            OnDispose (() => view.MoreFromArtistActivated -= more);
            Reload ();
        }

        protected override void LoadPage (int start, int count, SelbevioResultCallback<ListModel<Album>> callback)
        {
            var args = SelbevioService.Args ("artist", artist, "user", user);
            if (!synced_only) {
                // After each page the more button is labelled with the artist's name, or, when
                // that is null, the first album's artist. The button is left alone when the view
                // is gone or the page has no result.
                Page ("getAlbumsForArtistInCollection", args, start, count, result => {
                    var name = ModelFactory.GetInstance (artist).Name;
                    if (View != null && result.Result != null)
                        View.SetMoreButton (true, Catalog.Format (Catalog.GetString ("More from {0}"), name ?? result.Result.Select (a => a.ArtistName).FirstOrDefault ()));
                    callback (result);
                }, true);
                return;
            }
            // The local builder groups this artist's local tracks by AlbumKey and orders them by
            // album name. Albums already loaded go through ModelFactory.Copy and all others
            // through FromJson.
            args ["keys"] = CollectionPresenter.SyncedKeys ();
            // Offline, an album the app knows nothing else of (one whose songs a synced playlist holds) is
            // described by its songs, for its own page too.
            SyncedPage ("getAlbumsForArtistInCollection", args, start, count, () => CollectionPresenter.SyncedTracks ().Where (t => t.ArtistKey == artist)
                .GroupBy (t => t.AlbumKey).OrderBy (g => g.First ().AlbumName).Select (g => new JsonObject {
                    { "key", g.Key.ToString () }, { "name", g.First ().AlbumName }, { "artist", g.First ().AlbumArtistName }, { "artistKey", artist.ToString () },
                    { "icon", g.First ().IconUri == null ? null : g.First ().IconUri.ToString () }, { "trackKeys", Player.Ipc.KeyList.Write (g.Select (t => t.ObjectKey)) }
                }).Select (json => ModelFactory.GetInstance (json.GetKey ("key")).IsLoaded ? ModelFactory.Copy<Album> (json) : ModelFactory.FromJson<Album> (json)),
                callback, true);
        }

        protected override void OnCollectionChanged (object sender, ListModel<Album> changed)
        {
            Reload ();
        }

        protected override void OnItemActivated (object sender, int index, Album album)
        {
            // The album opens in the same synced mode, so its page keeps to local songs.
            NavigationManager.Navigate (typeof (ISourceListView), album, new Dictionary<string, string> {
                { NavigationManager.EXTRAS_SYNCED_ONLY, synced_only.ToString () }
            });
        }
    }

    // An album's or playlist's songs under its header; a tap plays from the song.
    public class SourceListPresenter<T> : ListPresenter<Track, T> where T : class, ISourceListView
    {
        readonly Source source;
        readonly bool synced_only;

        public SourceListPresenter (string type, string key, bool syncedOnly, T view) : base (view)
        {
            // The key must name a Source, which here means an album or a playlist; the cast throws
            // for any other model.
            source = (Source) ModelFactory.GetInstance (new ObjectKey (key));
            synced_only = syncedOnly;
            EventHandler action = (sender, e) => SourceContext.ToggleCollection (source);
            // Shuffle plays the keys of the tracks now in the list, starting at 0 with the shuffle
            // flag set.
            EventHandler shuffle = (sender, e) => SourceContext.Play (source, List.Select (t => t.ObjectKey).ToList (), 0, true);
            // Reloads only when the playlist changed elsewhere is this one, matched by key.
            Action<Playlist> added = playlist => {
                if (playlist.ObjectKey == source.ObjectKey)
                    Reload ();
            };
            view.ActionActivated += action;
            view.ShuffleActivated += shuffle;
            AddToPlaylistPresenter.PlaylistChanged += added;
            OnDispose (() => {
                view.ActionActivated -= action;
                view.ShuffleActivated -= shuffle;
                AddToPlaylistPresenter.PlaylistChanged -= added;
            });
            // Per-song artist names are shown only for playlists.
            view.SetDisplayArtists (source is Playlist);
            // A loaded source reloads at once. Otherwise its models are fetched first, and the
            // list reloads whatever the answer, so a failed fetch still shows the list.
            if (source.IsLoaded) {
                Reload ();
                return;
            }
            // Opened by its key alone (Go to Album): the page shows the source as the service describes it.
            LoadModels (key, answered => Reload ());
        }

        protected override Source HeaderSource { get { return source; } }

        protected override void OnCollectionChanged (object sender, ListModel<Track> changed)
        {
            // A collection change only redraws the source in the header; the songs aren't
            // reloaded.
            View.SetSource (source);
        }

        protected override void LoadPage (int start, int count, SelbevioResultCallback<ListModel<Track>> callback)
        {
            // Wraps the caller's callback. A page with a result also fills the header while the
            // view exists: title, image, name, artist or owner, and a song count taken from
            // TotalCount.
            SelbevioResultCallback<ListModel<Track>> answer = result => {
                if (View != null && result.Result != null) {
                    var album = source as Album;
                    var playlist = source as Playlist;
                    View.HeaderView.SetTitle (source.Name);
                    View.SetImageUri (source.IconUri);
                    View.SetText (source.Name, album != null ? album.ArtistName : playlist != null ? playlist.OwnerName : null,
                        Localization.SelbevioCatalog.GetSongCountString ((int) result.Result.TotalCount));
                    View.SetSource (source);
                }
                // In synced mode, tracks without a local file are dropped and a new ListModel is
                // built from the rest, so 10 tracks with 7 on the device give 7.
                if (synced_only && result.Result != null) {
                    var synced = result.Result.Where (t => Local.AudioStore.GetLocalFile (t.ObjectKey) != null).ToList ();
                    callback (new SelbevioResult<ListModel<Track>> (new ListModel<Track> (synced)));
                } else {
                    callback (result);
                }
            };
            var args = SelbevioService.Args ("key", source.ObjectKey);
            // The local path is used when synced only was asked for, or whenever the offline store
            // holds this source. It keeps to tracks in the source's PlayableKeys.
            if (synced_only || (Session.OfflineStore != null && Session.OfflineStore.IsSynced (source)))
                SyncedPage ("getTracksForSource", args, start, count, () => CollectionPresenter.SyncedTracks ().Where (t => source.PlayableKeys.Contains (t.ObjectKey)), answer);
            else
                Page ("getTracksForSource", args, start, count, answer);
        }

        protected override void OnItemActivated (object sender, int index, Track track)
        {
            // PlayFrom gets the source and the tapped row's index.
            PlayFrom (source, index);
        }
    }

    public class NewReleasesPresenter : ListPresenter<Album, INewReleasesView>
    {
        public NewReleasesPresenter (INewReleasesView view) : base (view)
        {
            Reload ();
        }

        protected override void LoadPage (int start, int count, SelbevioResultCallback<ListModel<Album>> callback)
        {
            // An empty JsonObject: the call takes no arguments besides paging.
            Page ("getNewReleases", new JsonObject (), start, count, callback);
        }
    }

    // The top albums, artists, songs or playlists, as the header's scope chooses.
    public class TopChartsPresenter : ScopedListPresenter<ObjectModel, ITopChartsView>
    {
        public TopChartsPresenter (ITopChartsView view)
            : base (view, new [] { ScopeAction.Albums, ScopeAction.Artists, ScopeAction.Tracks, ScopeAction.Playlists })
        {
            Reload ();
        }

        protected override void LoadPage (int start, int count, SelbevioResultCallback<ListModel<ObjectModel>> callback)
        {
            Page ("getTopCharts", SelbevioService.Args ("type", ScopeName (Scope)), start, count, callback);
        }

        protected override void OnItemActivated (object sender, int index, ObjectModel item)
        {
            // A track plays from its index with no source; other items go to the base handler.
            if (item is Track)
                PlayFrom (null, index);
            else
                base.OnItemActivated (sender, index, item);
        }
    }

    // What the user has played most, or their network, or everyone, as the header's scope chooses;
    // for another user, what they have played most.
    public class HeavyRotationPresenter : ScopedListPresenter<ObjectModel, IHeavyRotationView>
    {
        readonly string user;
        readonly int limit;

        /// <summary>
        /// Only the current user gets three scopes. Anyone else gets the single You scope, which
        /// leaves no scope button.
        /// </summary>
        public HeavyRotationPresenter (string userKey, IHeavyRotationView view, int count)
            : base (view, IsCurrentUser (ModelFactory.GetInstance<User> (UserKey (userKey)))
                ? new [] { ScopeAction.You, ScopeAction.Network, ScopeAction.Everyone } : new [] { ScopeAction.You })
        {
            user = userKey;
            limit = count;
            var owner = ModelFactory.GetInstance<User> (UserKey (userKey));
            // Another user's list is titled with their name through Named.
            if (!IsCurrentUser (owner))
                view.HeaderView.SetTitle (Named (owner, "{0}'s Heavy Rotation"));
            Reload ();
        }

        protected override void LoadPage (int start, int count, SelbevioResultCallback<ListModel<ObjectModel>> callback)
        {
            // Each page asks for at most limit items, so count 50 with limit 10 asks for 10.
            Page ("getHeavyRotation", SelbevioService.Args ("user", UserKey (user), "scope", ScopeName (Scope)), start, Math.Min (count, limit), callback);
        }
    }

    // The tracks a user has played, latest first; a tap plays from the song.
    public class HistoryPresenter : ListPresenter<ObjectModel, IHistoryView>
    {
        readonly string user;

        public HistoryPresenter (string userKey, IHistoryView view) : base (view)
        {
            user = userKey;
            Reload ();
        }

        protected override void LoadPage (int start, int count, SelbevioResultCallback<ListModel<ObjectModel>> callback)
        {
            Page ("getHistory", SelbevioService.Args ("user", UserKey (user)), start, count, callback);
        }

        protected override void OnItemActivated (object sender, int index, ObjectModel item)
        {
            // No source is passed, so play starts from the index alone.
            PlayFrom (null, index);
        }
    }

    // Albums recommended to a user; the header button loads new ones.
    public class RecommendationsPresenter : ListPresenter<RecommendedAlbum, IRecommendedView>
    {
        readonly string user;
        readonly int limit;

        public RecommendationsPresenter (string userKey, IRecommendedView view, int count) : base (view)
        {
            user = userKey;
            limit = count;
            Reload ();
        }

        protected override void LoadPage (int start, int count, SelbevioResultCallback<ListModel<RecommendedAlbum>> callback)
        {
            // start and count are not used here; every load asks for limit items. Each entry pairs
            // an album with the album parsed from similarTo.
            Session.WebService.Call ("getRecommendations", SelbevioService.Args ("user", UserKey (user), "count", limit), o => {
                var items = ((JsonArray) o).Cast<JsonObject> ().Select (r => new RecommendedAlbum (
                    ModelFactory.FromJson<Album> (r ["album"]), ModelFactory.FromJson<Album> (r.Get<JsonObject> ("similarTo"))));
                return new ListModel<RecommendedAlbum> (items);
            }, callback);
        }

        protected override void OnItemActivated (object sender, int index, RecommendedAlbum item)
        {
            // A tap opens the album's screen through DestinationFor; the row action toggles the
            // album in the collection through SourceContext.
            NavigationManager.Navigate (item.Album);
        }

        protected override void OnItemActionActivated (object sender, int index, RecommendedAlbum item)
        {
            SourceContext.ToggleCollection (item.Album);
        }
    }

    // A user's followers or the people they follow.
    public class UsersPresenter : ListPresenter<User, IUsersView>
    {
        readonly string user, list_type;

        public UsersPresenter (string userKey, string listType, IUsersView view) : base (view)
        {
            user = userKey;
            list_type = listType;
            Reload ();
        }

        protected override void LoadPage (int start, int count, SelbevioResultCallback<ListModel<User>> callback)
        {
            // Any list type other than "following" loads followers.
            Page (list_type == "following" ? "getFollowing" : "getFollowers", SelbevioService.Args ("user", UserKey (user)), start, count, callback);
        }
    }

    // The play sequence; a tap plays from that track.
    public class QueuePresenter : ListPresenter<ObjectModel, IQueueView>
    {
        public QueuePresenter (string key, IQueueView view) : base (view)
        {
            // Reloads only when the list's keys differ from the player's sequence, compared in
            // order. A state change that leaves the sequence alone costs nothing.
            Action changed = () => {
                if (View != null && List != null && !List.Select (o => o.ObjectKey).SequenceEqual (SelbevioPlayerFrontend.PlaySequence.Select (t => t.ObjectKey)))
                    Reload ();
            };
            SelbevioPlayerFrontend.StateChanged += changed;
            OnDispose (() => SelbevioPlayerFrontend.StateChanged -= changed);
            Reload ();
        }

        protected override string EmptyText { get { return Catalog.GetString ("Your queue is empty."); } }

        protected override void LoadPage (int start, int count, SelbevioResultCallback<ListModel<ObjectModel>> callback)
        {
            // Pages are cut from the player's sequence, so start 20 and count 10 take items 20 to
            // 29. TotalCount is the length of the whole sequence.
            var tracks = SelbevioPlayerFrontend.PlaySequence.Skip (start).Take (count).ToList ();
            Func<ListModel<ObjectModel>> page = () => new ListModel<ObjectModel> (tracks) { TotalCount = SelbevioPlayerFrontend.PlaySequence.Count };
            // Only the tracks the app doesn't have yet come from the service.
            var missing = tracks.Where (t => !t.IsLoaded).Select (t => t.ObjectKey.ToString ()).ToList ();
            // When every track on the page is already loaded, the callback runs at once with no
            // request.
            if (missing.Count == 0) {
                callback (new SelbevioResult<ListModel<ObjectModel>> (page ()));
                return;
            }
            // The answer is only used to load the models; the page is built from the track objects
            // taken before the call.
            Session.WebService.Call ("get", SelbevioService.Args ("keys", String.Join (",", missing)), o => {
                foreach (var json in (JsonArray) o)
                    ModelFactory.FromJson ((JsonObject) json);
                return page ();
            }, callback);
        }

        protected override void OnItemActivated (object sender, int index, ObjectModel item)
        {
            // Playback moves to the tapped position before the player screen opens.
            SelbevioPlayerFrontend.Jump (index);
            NavigationManager.Navigate (typeof (IPlayerView));
        }
    }
}
