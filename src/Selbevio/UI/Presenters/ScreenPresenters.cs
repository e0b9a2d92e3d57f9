/*
 * Presenters for the app's screens: each one wires a view's events to navigation, playback or
 * web-service calls, and pushes the answers back into the view. Each constructor attaches its
 * handlers to the view or to static session and player events, hands the matching detach steps to
 * OnDispose, and then runs a first update or load. Requests go through Session.WebService with a
 * parse step that turns the raw JSON into models, and a callback wrapped by ForView. Most of these
 * callbacks end by setting the view's ListViewState to Loaded, Empty or Error.
 * PlaylistsPresenter.LoadGroups is shared with AddToPlaylistPresenter, and
 * AddToPlaylistPresenter's static PlaylistChanged event makes open playlist screens reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Data.Contexts;
using Selbevio.Data.Models;
using Selbevio.Data.Updates;
using Selbevio.Net;
using Selbevio.Net.Secret;
using Selbevio.Player;
using Selbevio.UI.Views;
using Vernacular;

namespace Selbevio.UI.Presenters
{
    // The springboard's destinations: those that need the service are disabled while it is not
    // accessible, and the queue while nothing is queued.
    public class SpringboardPresenter : Presenter<ISpringboardView>
    {
        /// <summary>
        /// The destinations Update walks, in order: each one gets exactly one SetDestinationEnabled
        /// call per update, so a type missing here is never switched by this presenter.
        /// </summary>
        static readonly Type [] destinations = {
            typeof (ICollectionView), typeof (IPlaylistsView), typeof (IQueueView), typeof (IHeavyRotationView),
            typeof (IActivityStreamView), typeof (IHistoryView), typeof (INewReleasesView), typeof (ITopChartsView),
            typeof (IRecommendedView)
        };

        /// <summary>
        /// Destinations that stay enabled while the service can't be reached; IQueueView is listed,
        /// but Update's queue rule is checked before this list.
        /// </summary>
        static readonly Type [] offline_destinations = { typeof (ICollectionView), typeof (IPlaylistsView), typeof (IQueueView) };

        public SpringboardPresenter (ISpringboardView view) : base (view)
        {
            // Navigation carries the current user's key under EXTRAS_KEY; search, or a session
            // with no current user, navigates with no extras at all.
            Action<object, Type> activated = (sender, destination) => {
                var user = Session.CurrentUser;
                NavigationManager.Navigate (destination, destination == typeof (ISearchView) || user == null ? null
                    : new Dictionary<string, string> { { NavigationManager.EXTRAS_KEY, user.ObjectKey.ToString () } });
            };
            // A connection change flips the online rule and a player change can fill or empty the
            // queue, so both rerun the full update.
            EventHandler<ConnectionStatusArgs> connection = (s, e) => Update ();
            Action player = Update;
            view.DestinationActivated += activated;
            Session.ConnectionStatusChanged += connection;
            SelbevioPlayerFrontend.StateChanged += player;
            OnDispose (() => {
                view.DestinationActivated -= activated;
                Session.ConnectionStatusChanged -= connection;
                SelbevioPlayerFrontend.StateChanged -= player;
            });
            // Runs once now so the springboard is right before any event arrives.
            Update ();
        }

        void Update ()
        {
            if (View == null)
                return;
            bool online = Session.IsSelbevioServiceAccessible;
            foreach (var destination in destinations) {
                // The queue depends only on PlaySequence.Count, never on the connection. Offline
                // with two queued tracks, only Collection, Playlists and Queue are enabled; online
                // with an empty queue, every destination but Queue is enabled.
                bool enabled = destination == typeof (IQueueView) ? SelbevioPlayerFrontend.PlaySequence.Count > 0
                    : online || offline_destinations.Contains (destination);
                // The same value is passed for both the active and the enabled argument.
                View.SetDestinationEnabled (destination, enabled, enabled);
            }
        }
    }

    // The header's look follows the session.
    public class HeaderPresenter : Presenter<IHeaderView>
    {
        public HeaderPresenter (IHeaderView view) : base (view)
        {
            EventHandler<SessionStatusArgs> changed = (s, e) => Update ();
            Session.SessionStatusChanged += changed;
            OnDispose (() => Session.SessionStatusChanged -= changed);
            Update ();
        }

        void Update ()
        {
            // A header in Back mode is left alone; any other mode follows authentication, and each
            // session status change repeats the check.
            if (View != null && View.HeaderMode != HeaderViewMode.Back)
                View.HeaderMode = Session.IsAuthenticated ? HeaderViewMode.TitleText : HeaderViewMode.LoggedOut;
        }
    }

    // The footer shows the track playing and opens the player.
    public class NowPlayingFooterPresenter : Presenter<INowPlayingFooterView>
    {
        public NowPlayingFooterPresenter (INowPlayingFooterView view) : base (view)
        {
            EventHandler activated = (s, e) => NavigationManager.Navigate (typeof (IPlayerView));
            Action changed = Update;
            view.FooterActivated += activated;
            SelbevioPlayerFrontend.StateChanged += changed;
            OnDispose (() => {
                view.FooterActivated -= activated;
                SelbevioPlayerFrontend.StateChanged -= changed;
            });
            Update ();
        }

        void Update ()
        {
            if (View == null)
                return;
            var track = SelbevioPlayerFrontend.CurrentTrack;
            // With no track the footer is hidden and its text and icon are not touched, so it
            // keeps the last track's values until another track plays.
            View.SetVisible (track != null);
            if (track == null)
                return;
            View.SetPrimaryText (track.Name);
            View.SetSecondaryText (track.ArtistName);
            View.SetIconUri (track.IconUri);
        }
    }

    // An artist's top albums and songs, and the artist's radio.
    public class ArtistPresenter : Presenter<IArtistView>
    {
        /// <summary>
        /// The artist model comes from ModelFactory by key. albums and tracks stay null until their
        /// own request answers, and Show waits for both.
        /// </summary>
        readonly Artist artist;
        ListModel<Album> albums;
        ListModel<Track> tracks;

        public ArtistPresenter (string key, IArtistView view) : base (view)
        {
            artist = ModelFactory.GetInstance<Artist> (new ObjectKey (key));
            EventHandler radio = (s, e) => PlayRadio ();
            Action<object, int, ObjectModel> activated = (s, index, item) => Activate (item);
            // Only sources have an item action, which toggles them in or out of the collection;
            // other items ignore it.
            Action<object, int, ObjectModel> action = (s, index, item) => {
                if (item is Source)
                    SourceContext.ToggleCollection ((Source) item);
            };
            view.ArtistRadioActivated += radio;
            view.ItemActivated += activated;
            view.ItemActionActivated += action;
            OnDispose (() => {
                view.ArtistRadioActivated -= radio;
                view.ItemActivated -= activated;
                view.ItemActionActivated -= action;
            });
            // Three requests start together: LoadModels for the name and radio keys, and two lists
            // of at most 25 items each from offset 0.
            view.State = ListViewState.Loading;
            // The title and the radio button depend only on the artist model, so they can appear
            // before or after the lists; the radio is enabled only when there are playable keys.
            LoadModels (key, answered => {
                View.HeaderView.SetTitle (artist.Name);
                View.SetArtistRadioEnabled (artist.PlayableKeys.Count > 0);
            });
            // Each list request stores its result and calls Show; the two answers can arrive in
            // either order.
            Session.WebService.GetList<Album> ("getAlbumsForArtist", SelbevioService.Args ("artist", artist.ObjectKey), 0, 25, ForView<ListModel<Album>> (result => {
                albums = result.Result;
                Show (result.IsSuccess);
            }));
            Session.WebService.GetList<Track> ("getTracksForArtist", SelbevioService.Args ("artist", artist.ObjectKey), 0, 25, ForView<ListModel<Track>> (result => {
                tracks = result.Result;
                Show (result.IsSuccess);
            }));
        }

        /// <summary>
        /// A failed request sets Error at once; a success shows nothing until both lists are
        /// present. With 3 albums and 0 tracks the state is Loaded; with 0 of each it is Empty.
        /// </summary>
        void Show (bool success)
        {
            if (!success) {
                View.State = ListViewState.Error;
                return;
            }
            if (albums == null || tracks == null)
                return;
            View.SetResults (albums, tracks);
            View.State = albums.Count + tracks.Count == 0 ? ListViewState.Empty : ListViewState.Loaded;
        }

        void Activate (ObjectModel item)
        {
            // A track plays in the artist's context; any other item navigates to its own page.
            var track = item as Track;
            if (track == null) {
                NavigationManager.Navigate (item);
                return;
            }
            // All loaded tracks become the play order, starting at the tapped one: tapping the
            // third of 25 songs plays from index 2 with all 25 queued.
            var keys = tracks.Select (t => t.ObjectKey).ToList ();
            SourceContext.Play (artist, keys, keys.IndexOf (track.ObjectKey));
        }

        // The artist's radio: their songs, shuffled.
        void PlayRadio ()
        {
            View.SetArtistRadioLoading (true);
            // Starts at index 0 of PlayableKeys; the final true argument turns on shuffle.
            SourceContext.Play (artist, artist.PlayableKeys, 0, true);
            View.SetArtistRadioLoading (false);
        }
    }

    // A user's own, collaborative and subscribed playlists; they load again when the collection changes.
    public class PlaylistsPresenter : Presenter<IPlaylistsView>
    {
        public PlaylistsPresenter (string userKey, IPlaylistsView view) : base (view)
        {
            var user = ModelFactory.GetInstance<User> (UserKey (userKey));
            // self chooses between the "Your" wording and the user's name in the title and the
            // empty text.
            bool self = IsCurrentUser (user);
            // Null entries are ignored; a playlist opens through OpenSynced.
            Action<object, int, Playlist> activated = (s, i, playlist) => {
                if (playlist != null)
                    OpenSynced (playlist);
            };
            Action<object, int, Playlist> action = (s, i, playlist) => {
                if (playlist != null)
                    SourceContext.ToggleCollection (playlist);
            };
            view.ItemActivated += activated;
            view.ItemActionActivated += action;
            OnDispose (() => {
                view.ItemActivated -= activated;
                view.ItemActionActivated -= action;
            });
            // One loader serves the first load, collection changes and PlaylistChanged. A null
            // result means Error; otherwise the view gets every group and is Loaded if any group
            // holds a playlist.
            EventHandler load = (s, e) => LoadGroups (user.ObjectKey, ForView<IList<PlaylistGroup>> (result => {
                if (result.Result == null) {
                    View.State = ListViewState.Error;
                    return;
                }
                View.SetPlaylists (result.Result, self ? Catalog.GetString ("Your Playlists") : Named (user, "{0}'s Playlists"));
                // For example, 0 owned, 2 collaborative and 0 subscribed playlists give Loaded;
                // empty groups in every slot give Empty and the empty text.
                View.State = result.Result.Any (g => g.Playlists.Count > 0) ? ListViewState.Loaded : ListViewState.Empty;
                if (View.State == ListViewState.Empty)
                    View.SetEmptyText (self ? Catalog.GetString ("You don't have any playlists.") : Named (user, "{0} doesn't have any playlists."), null);
            }));
            // Only the current user's collection is watched, even on another user's playlists;
            // with no current user, or no collection, collection changes trigger no reload.
            var collection = Session.CurrentUser == null ? null : Session.CurrentUser.Collection;
            if (collection != null) {
                collection.CollectionChanged += load;
                OnDispose (() => collection.CollectionChanged -= load);
            }
            // Any playlist created or added to through AddToPlaylistPresenter reloads every group,
            // whichever playlist it was.
            Action<Playlist> changed = playlist => load (this, EventArgs.Empty);
            AddToPlaylistPresenter.PlaylistChanged += changed;
            OnDispose (() => AddToPlaylistPresenter.PlaylistChanged -= changed);
            view.State = ListViewState.Loading;
            load (this, EventArgs.Empty);
        }

        // Where the service can't be reached, the user's own list holds the synced playlists, grouped
        // as far as each tells.
        internal static void LoadGroups (ObjectKey user, SelbevioResultCallback<IList<PlaylistGroup>> callback, bool editableOnly = false)
        {
            // Builds the groups in a fixed order, Owned then Collaborating, with Subscribed added
            // last unless editableOnly is set. Each group is filled by asking the selector for
            // "owned", "collab" or "subscribed".
            Func<Func<string, IEnumerable<Playlist>>, IList<PlaylistGroup>> grouped = playlists => {
                var groups = new List<PlaylistGroup> {
                    new PlaylistGroup (PlaylistInvolvement.Owned, Catalog.GetString ("Your Playlists"), playlists ("owned").ToList ()),
                    new PlaylistGroup (PlaylistInvolvement.Collaborating, Catalog.GetString ("Collaborations"), playlists ("collab").ToList ())
                };
                if (!editableOnly)
                    groups.Add (new PlaylistGroup (PlaylistInvolvement.Subscribed, Catalog.GetString ("Subscribed"), playlists ("subscribed").ToList ()));
                return groups;
            };
            // An offline answer exists only when there is an offline store and user equals
            // UserKey(null); otherwise it is null. Each stored playlist lands in one group: owned
            // if the user owns it, else collab if it is collaborative, else subscribed.
            Func<IList<PlaylistGroup>> offline = () => Session.OfflineStore == null || user != UserKey (null) ? null
                : grouped (name => Session.OfflineStore.Sources.OfType<Playlist> ().Where (p => (p.OwnerKey == user ? "owned" : p.IsCollaborative ? "collab" : "subscribed") == name));
            // CallOrOffline gets the online call, the offline fallback and the callback. Online,
            // the getUserPlaylists answer must hold arrays named "owned", "collab" and
            // "subscribed" for the same grouping.
            CallOrOffline (answer => Session.WebService.Call ("getUserPlaylists", SelbevioService.Args ("user", user), o => {
                var json = (JsonObject) o;
                return grouped (name => json.Get<JsonArray> (name).Select (p => ModelFactory.FromJson<Playlist> (p)));
            }, answer), offline, callback);
        }
    }

    // Adds a source's tracks to one of the user's playlists, or to a new one.
    public class AddToPlaylistPresenter : Presenter<IAddToPlaylistView>
    {
        /// <summary>
        /// Key of the source whose tracks are added; it is sent as "key" with both addToPlaylist
        /// and createPlaylist.
        /// </summary>
        readonly ObjectKey source;

        // A playlist was created, or added to.
        public static event Action<Playlist> PlaylistChanged;

        public AddToPlaylistPresenter (string key, IAddToPlaylistView view) : base (view)
        {
            source = new ObjectKey (key);
            // A null item is the new-playlist entry and opens the name dialog; any playlist gets
            // the source added to it.
            Action<object, int, Playlist> activated = (s, i, playlist) => {
                if (playlist == null)
                    AskForName ();
                else
                    Add ("addToPlaylist", SelbevioService.Args ("playlist", playlist.ObjectKey, "key", source));
            };
            view.ItemActivated += activated;
            OnDispose (() => view.ItemActivated -= activated);
            view.State = ListViewState.Loading;
            // editableOnly is true, so only the Owned and Collaborations groups are offered as
            // targets.
            PlaylistsPresenter.LoadGroups (UserKey (null), ForView<IList<PlaylistGroup>> (result => {
                View.State = result.Result == null ? ListViewState.Error : ListViewState.Loaded;
                if (result.Result != null)
                    View.SetPlaylists (result.Result);
            }), true);
        }

        void AskForName ()
        {
            // Only OK acts: it creates a playlist when the dialog returns a non-empty "name". A
            // missing or empty name makes no request.
            var buttons = new Dictionary<DialogButtonType, DialogButtonAttributes> {
                { DialogButtonType.OK, new DialogButtonAttributes { Title = Catalog.GetString ("Create"), Activated = (s, e) => {
                    string name;
                    if (e.Values != null && e.Values.TryGetValue ("name", out name) && !String.IsNullOrEmpty (name))
                        Add ("createPlaylist", SelbevioService.Args ("name", name, "key", source));
                } } },
                { DialogButtonType.Cancel, new DialogButtonAttributes { Title = Catalog.GetString ("Cancel") } }
            };
            // The single input field is named "name", the key the OK handler reads back.
            DialogManager.Show (Catalog.GetString ("New Playlist"), null, buttons,
                new List<DialogInputField> { new DialogInputField { Name = "name", Hint = Catalog.GetString ("Playlist name") } }, true);
        }

        /// <summary>
        /// Both service methods answer with a playlist parsed by FromJson. On success the view
        /// closes, listeners hear of the playlist, and a synced one starts an auto-sync; a failure
        /// goes to ShowError.
        /// </summary>
        void Add (string method, JsonObject args)
        {
            Session.WebService.Call (method, args, o => ModelFactory.FromJson<Playlist> (o), ForView<Playlist> (result => {
                if (result.IsSuccess) {
                    View.Close ();
                    // Raised only after a success, so listeners that reload already see the
                    // change.
                    if (PlaylistChanged != null)
                        PlaylistChanged (result.Result);
                    // A synced playlist's new song syncs as a newly synced source does.
                    var store = Session.OfflineStore;
                    if (store != null && store.IsSynced (result.Result))
                        store.SyncCoordinator.AutoSync ();
                } else {
                    ShowError (result);
                }
            }));
        }
    }

    // Search results by type; a search from the media button plays the first song found.
    public class SearchResultsPresenter : Presenter<ISearchResultsView>
    {
        /// <summary>
        /// The group order on screen, and the JSON keys read: each type's name in lower case, such
        /// as "artist" or "track". Renaming a model class changes which key is read.
        /// </summary>
        static readonly Type [] types = { typeof (Artist), typeof (Album), typeof (Track), typeof (Playlist), typeof (User) };
        /// <summary>
        /// Results of the latest answer; Activate builds the play order from their Track group.
        /// </summary>
        SplitSearchResult results;

        public SearchResultsPresenter (string query, bool playFromSearch, ISearchResultsView view) : base (view)
        {
            Action<object, int, ObjectModel> activated = (s, i, item) => Activate (item);
            // Artists have no collection action; other sources toggle in or out of the collection.
            Action<object, int, ObjectModel> action = (s, i, item) => {
                if (item is Source && !(item is Artist))
                    SourceContext.ToggleCollection ((Source) item);
            };
            view.ItemActivated += activated;
            view.ItemActionActivated += action;
            OnDispose (() => {
                view.ItemActivated -= activated;
                view.ItemActionActivated -= action;
            });
            UpdateQuery (query, playFromSearch);
        }

        /// <summary>
        /// Can be called again for a new query. A null query is sent as an empty string, with a
        /// count of 10 per type.
        /// </summary>
        public void UpdateQuery (string query, bool playFromSearch)
        {
            View.State = ListViewState.Loading;
            Session.WebService.Call ("search", SelbevioService.Args ("query", query ?? "", "count", 10), o => {
                var json = (JsonObject) o;
                var split = new SplitSearchResult ();
                foreach (var type in types) {
                    var group = json.Get<JsonObject> (type.Name.ToLowerInvariant ());
                    split.Groups [type] = SelbevioService.ToList<ObjectModel> (group);
                    // Counts keep the service's TotalCount, which can exceed the 10 items held in
                    // Groups; only these counts decide which types are shown.
                    split.Counts [type] = split.Groups [type].TotalCount;
                }
                return split;
            }, ForView<SplitSearchResult> (result => {
                results = result.Result;
                if (results == null) {
                    View.State = ListViewState.Error;
                    return;
                }
                // Types with a non-zero count, in the types order: counts of 0 artists, 2 albums
                // and 15 tracks give Album then Track.
                var found = types.Where (t => results.Counts [t] > 0).ToList ();
                View.SetResults (found, results);
                View.State = found.Count == 0 ? ListViewState.Empty : ListViewState.Loaded;
                if (found.Count == 0)
                    View.SetEmptyText (Catalog.GetString ("No results"), null);
                var songs = results.Groups [typeof (Track)];
                // A search from the media button plays the first song once per answer, as if it
                // had been tapped.
                if (playFromSearch && songs.Count > 0)
                    Activate (songs [0]);
            }));
        }

        void Activate (ObjectModel item)
        {
            var track = item as Track;
            if (track == null) {
                NavigationManager.Navigate (item);
                return;
            }
            // The play order is the songs held in the current results, at most the ten fetched,
            // starting at the tapped one; the track itself is passed as the play source.
            var keys = results.Groups [typeof (Track)].Select (t => t.ObjectKey).ToList ();
            SourceContext.Play (track, keys, keys.IndexOf (track.ObjectKey));
        }
    }

    // A user's activity, their network's or everyone's, as the header's scope chooses.
    // Another user's page shows only their own activity.
    public class ActivityStreamPresenter : Presenter<IActivityStreamView>
    {
        readonly User user;
        /// <summary>
        /// Starts at Network; the constructor fixes it to You for another user's page.
        /// </summary>
        ScopeAction scope = ScopeAction.Network;
        /// <summary>
        /// loaded counts the updates shown, and total is the service's count from the latest
        /// answer; together they decide whether More fetches anything.
        /// </summary>
        int loaded;
        long total;

        public ActivityStreamPresenter (string userKey, IActivityStreamView view) : base (view)
        {
            user = ModelFactory.GetInstance<User> (UserKey (userKey));
            // Reload starts again from 0. More fetches from loaded only while it is below total:
            // with 20 of 45 loaded the next request starts at 20, and with 45 of 45 nothing
            // happens.
            ListLoadHandler load = (s, type) => {
                if (type == ListLoadType.Reload)
                    Load (0);
                else if (loaded < total)
                    Load (loaded);
            };
            // A new scope drops the current list and reloads from 0.
            Action<ScopeAction> scoped = s => {
                scope = s;
                Load (0);
            };
            view.LoadActivated += load;
            // The own page gets a scope button over three choices with the current scope, Network,
            // preselected; another user's page gets a title instead.
            if (IsCurrentUser (user)) {
                view.HeaderView.RegisterScopeButton (new [] { ScopeAction.Network, ScopeAction.You, ScopeAction.Everyone }, scope);
            } else {
                scope = ScopeAction.You;
                view.HeaderView.SetTitle (Named (user, "{0}'s Recent Activity"));
            }
            view.HeaderView.ScopeChanged += scoped;
            OnDispose (() => {
                view.LoadActivated -= load;
                view.HeaderView.ScopeChanged -= scoped;
            });
            Load (0);
        }

        void Load (int start)
        {
            // Only a first page shows Loading; later pages keep the list on screen.
            if (start == 0)
                View.State = ListViewState.Loading;
            // The scope goes out as its enum name in lower case, so Network is sent as "network".
            // Pages hold 20 updates.
            Session.WebService.Call ("getActivityStream", SelbevioService.Args ("user", user.ObjectKey, "scope", scope.ToString ().ToLowerInvariant (), "start", start, "count", 20), o => {
                var json = (JsonObject) o;
                // total is set in the parse step, before the callback runs, so the More check sees
                // the newest value.
                total = json.Get<long> ("total");
                return new UpdateSet (json.Get<JsonArray> ("items").Select (u => Update.FromJson ((JsonObject) u)).ToList ());
            }, ForView<UpdateSet> (result => {
                if (result.Result == null) {
                    View.State = ListViewState.Error;
                    return;
                }
                // A first page replaces the list and resets the count; later pages append and add
                // to it.
                if (start == 0) {
                    loaded = result.Result.Updates.Count;
                    View.SetUpdateSet (result.Result);
                } else {
                    loaded += result.Result.Updates.Count;
                    View.AddRangeToUpdateSet (result.Result);
                }
                View.State = loaded == 0 ? ListViewState.Empty : ListViewState.Loaded;
                if (loaded == 0)
                    ShowEmpty ();
            }));
        }

        /// <summary>
        /// The empty text depends on whose page it is and, on the own page, on the scope; only the
        /// Network scope adds a second line.
        /// </summary>
        void ShowEmpty ()
        {
            if (!IsCurrentUser (user))
                View.SetEmptyText (Named (user, "{0} has no activity."), null);
            else if (scope == ScopeAction.You)
                View.SetEmptyText (Catalog.GetString ("You don't have any activity."), null);
            else if (scope == ScopeAction.Network)
                View.SetEmptyText (Catalog.GetString ("Nothing here yet"), Catalog.GetString ("Your network's activity is based on people you follow."));
            else
                View.SetEmptyText (Catalog.GetString ("Nothing here yet"), null);
        }
    }

    // A user's page: who they are, follow or unfollow, and their lists.
    public class UserPresenter : Presenter<IUserView>
    {
        readonly User user;

        public UserPresenter (string key, IUserView view) : base (view)
        {
            user = ModelFactory.GetInstance<User> (UserKey (key));
            // Builds one handler per list type; each opens IUsersView for this user with
            // "list_type" set to "followers" or "following".
            Func<string, EventHandler> open = list => (s, e) => NavigationManager.Navigate (typeof (IUsersView), user,
                new Dictionary<string, string> { { "list_type", list } });
            EventHandler follow = (s, e) => Follow (), songs = (s, e) => NavigationManager.Navigate (typeof (ICollectionView), user),
                playlists = (s, e) => NavigationManager.Navigate (typeof (IPlaylistsView), user),
                followers = open ("followers"), following = open ("following");
            // The navigation list's items are destination types, and each opens with this user.
            Action<object, int, Type> activated = (s, i, destination) => NavigationManager.Navigate (destination, user);
            view.FollowActivated += follow;
            view.SongsActivated += songs;
            view.PlaylistsActivated += playlists;
            view.FollowersActivated += followers;
            view.FollowingActivated += following;
            view.ItemActivated += activated;
            OnDispose (() => {
                view.FollowActivated -= follow;
                view.SongsActivated -= songs;
                view.PlaylistsActivated -= playlists;
                view.FollowersActivated -= followers;
                view.FollowingActivated -= following;
                view.ItemActivated -= activated;
            });
            view.SetNavigationList (typeof (IHeavyRotationView), typeof (IActivityStreamView), typeof (IHistoryView));
            view.SetLoading (true);
            // The loading indicator stays on until LoadModels answers; Show then draws the loaded
            // fields.
            LoadModels (user.ObjectKey.ToString (), answered => {
                Show ();
                View.SetLoading (false);
            });
        }

        void Show ()
        {
            bool self = IsCurrentUser (user);
            View.HeaderView.SetTitle (user.Name);
            View.SetUser (user.Name, user.Location);
            View.SetImageUri (user.IconUri);
            // On the user's own page the Follow button and the "Follows you" mark are hidden;
            // followsYou is read from the raw JSON and defaults to false.
            View.SetFollow (!self, user.IsFollowed ? Catalog.GetString ("Unfollow") : Catalog.GetString ("Follow"));
            View.SetFollows (!self && user.Json.Get ("followsYou", false), Catalog.GetString ("Follows you"));
            View.SetCollectionCount (user.TrackCount, user.PlaylistCount);
            View.SetFollowerCount (user.FollowerCount, user.FollowingCount);
        }

        /// <summary>
        /// The choice comes from IsFollowed at the moment of the tap. The model changes only on
        /// success, but Show runs either way, so a failed call redraws the old label.
        /// </summary>
        void Follow ()
        {
            bool follow = !user.IsFollowed;
            Session.WebService.Call (follow ? "follow" : "unfollow", SelbevioService.Args ("user", user.ObjectKey), o => true, ForView<bool> (result => {
                if (result.IsSuccess)
                    user.SetFollowed (follow);
                Show ();
            }));
        }
    }
}
