/*
 * Defines the models the service's JSON fills. Source holds what every playable object shares, and
 * computes on each call how the current session's user relates to it. Artist, Album, Track and
 * Playlist each call the base OnLoad and then read their own fields, and each defines which track
 * keys playing it means. User reads its profile fields and creates its Collection together with
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hyena.Json;
using Selbevio.Data.Models;

namespace Selbevio.Data
{
    /// <summary>
    /// Loading shows while a collection change is in flight; Ungettable marks a source that can't
    /// be streamed.
    /// </summary>
    public enum SourceCollectionState
    {
        NotCollected,
        Collected,
        Subscribed,
        Loading,
        Ungettable
    }

    // What can be played or synced: an artist, album, track or playlist.
    public abstract class Source : ObjectModel
    {
        protected Source (ObjectKey key) : base (key)
        {
        }

        public virtual bool CanStream { get; protected set; }
        public bool IsExplicit { get; private set; }
        /// <summary>
        /// Both ask the session's offline store on every call; without a store, a source is not
        /// syncing and its progress is 0.
        /// </summary>
        public bool IsSyncing { get { return Session.OfflineStore != null && Session.OfflineStore.IsSyncing (this); } }
        public int SyncProgress { get { return Session.OfflineStore == null ? 0 : Session.OfflineStore.SyncProgress (this); } }

        // The tracks the source plays, in order.
        public abstract IList<ObjectKey> PlayableKeys { get; }

        protected override void OnLoad (JsonObject json)
        {
            // A source whose JSON lacks canStream counts as streamable.
            CanStream = json.Get ("canStream", true);
            IsExplicit = json.Get ("isExplicit", false);
        }

        // Whether the current user has this source, as its action button shows it; null when
        // it has no action (another user's view of a source, say).
        public SourceCollectionState? GetCollectionState (Source context = null)
        {
            var user = Session.CurrentUser;
            if (user == null)
                return null;
            // Checked first, so an album, track or playlist that can't stream is Ungettable
            // whatever the collection holds; artists skip this check.
            if (!CanStream && !(this is Artist))
                return SourceCollectionState.Ungettable;
            var playlist = this as Playlist;
            // Playlists never report Loading or Collected: an owned or followed playlist shows
            // Subscribed, and any other shows NotCollected.
            if (playlist != null)
                return playlist.OwnerKey == user.ObjectKey || user.Collection.IsSubscribed (playlist)
                    ? SourceCollectionState.Subscribed : SourceCollectionState.NotCollected;
            if (user.Collection.IsPending (ObjectKey))
                return SourceCollectionState.Loading;
            return user.Collection.Contains (this) ? SourceCollectionState.Collected : SourceCollectionState.NotCollected;
        }
    }

    public class Artist : Source
    {
        public Artist (ObjectKey key) : base (key)
        {
        }

        public long AlbumCount { get; private set; }
        public IList<ObjectKey> TopTrackKeys { get; private set; }

        /// <summary>
        /// Returns a fresh empty list when no top tracks were loaded, so callers never get null.
        /// </summary>
        public override IList<ObjectKey> PlayableKeys { get { return TopTrackKeys ?? new List<ObjectKey> (); } }

        protected override void OnLoad (JsonObject json)
        {
            base.OnLoad (json);
            AlbumCount = json.Get<long> ("albumCount");
            TopTrackKeys = json.GetKeys ("trackKeys");
        }
    }

    public class Album : Source
    {
        public Album (ObjectKey key) : base (key)
        {
        }

        public string ArtistName { get; private set; }
        public ObjectKey ArtistKey { get; private set; }
        public DateTime ReleaseDate { get; private set; }
        public List<ObjectKey> TrackKeys { get; private set; }

        // The album's tracks, once they have been loaded.
        public ListModel<Track> Tracks { get; internal set; }

        /// <summary>
        /// Null until OnLoad has run.
        /// </summary>
        public override IList<ObjectKey> PlayableKeys { get { return TrackKeys; } }

        protected override void OnLoad (JsonObject json)
        {
            base.OnLoad (json);
            ArtistName = json.Get<string> ("artist");
            ArtistKey = json.GetKey ("artistKey");
            // A missing releaseDate falls back to a fixed default, and parsing ignores the
            // device's culture.
            ReleaseDate = DateTime.Parse (json.Get ("releaseDate", "2000-01-01"), System.Globalization.CultureInfo.InvariantCulture);
            TrackKeys = json.GetKeys ("trackKeys");
            // Each key is resolved through ModelFactory, so the list holds the shared Track
            // instances, which may not be loaded yet; the list counts as loaded, with its total
            // equal to the number of keys.
            Tracks = new ListModel<Track> (TrackKeys.Select (k => ModelFactory.GetInstance<Track> (k)));
        }
    }

    public class Track : Source
    {
        public Track (ObjectKey key) : base (key)
        {
        }

        public string ArtistName { get; private set; }
        public ObjectKey ArtistKey { get; private set; }
        public string AlbumName { get; private set; }
        public string AlbumArtistName { get; private set; }
        public ObjectKey AlbumKey { get; private set; }
        public TimeSpan Duration { get; private set; }

        /// <summary>
        /// A new one-element array on each call: playing a track plays only that track.
        /// </summary>
        public override IList<ObjectKey> PlayableKeys { get { return new [] { ObjectKey }; } }

        protected override void OnLoad (JsonObject json)
        {
            base.OnLoad (json);
            ArtistName = json.Get<string> ("artist");
            ArtistKey = json.GetKey ("artistKey");
            AlbumName = json.Get<string> ("album");
            // When albumArtist is absent, the track's own artist is used.
            AlbumArtistName = json.Get ("albumArtist", ArtistName);
            AlbumKey = json.GetKey ("albumKey");
            // Seconds may be fractional; for example, 213.5 becomes 3 minutes 33.5 seconds.
            Duration = TimeSpan.FromSeconds (json.Get<double> ("duration"));
        }
    }

    public class Playlist : Source
    {
        public Playlist (ObjectKey key) : base (key)
        {
        }

        public string OwnerName { get; private set; }
        public ObjectKey OwnerKey { get; private set; }
        public bool IsCollaborative { get; private set; }
        public List<ObjectKey> TrackKeys { get; private set; }
        /// <summary>
        /// Returns 0 before the track keys are loaded.
        /// </summary>
        public long Length { get { return TrackKeys == null ? 0 : TrackKeys.Count; } }

        public override IList<ObjectKey> PlayableKeys { get { return TrackKeys; } }

        protected override void OnLoad (JsonObject json)
        {
            base.OnLoad (json);
            OwnerName = json.Get<string> ("owner");
            OwnerKey = json.GetKey ("ownerKey");
            IsCollaborative = json.Get ("collaborative", false);
            TrackKeys = json.GetKeys ("trackKeys");
        }
    }

    public class User : ObjectModel, Vernacular.IProvidesGender
    {
        public User (ObjectKey key) : base (key)
        {
            // The collection starts empty and fills only when its Load is called.
            Collection = new Collection (this);
        }

        public string FirstName { get; private set; }
        public string Username { get; private set; }
        public string Location { get; private set; }
        public Vernacular.LanguageGender Gender { get; private set; }
        public Collection Collection { get; private set; }
        public SubscriptionType SubscriptionType { get; private set; }
        public bool CanGetMobileTrial { get; private set; }
        public bool IsFollowed { get; private set; }
        public long FollowerCount { get; private set; }
        public long FollowingCount { get; private set; }
        public long TrackCount { get; private set; }
        public long PlaylistCount { get; private set; }

        public bool IsPaid { get { return SubscriptionType != SubscriptionType.Free; } }

        protected override void OnLoad (JsonObject json)
        {
            FirstName = json.Get<string> ("firstName");
            Username = json.Get<string> ("username");
            Location = json.Get<string> ("location");
            var gender = json.Get<string> ("gender");
            // Anything other than "m" or "f", a missing value included, maps to Neutral.
            Gender = gender == "m" ? Vernacular.LanguageGender.Masculine : gender == "f" ? Vernacular.LanguageGender.Feminine : Vernacular.LanguageGender.Neutral;
            // A missing subscription means Free; Enum.Parse here is case-sensitive and throws
            // ArgumentException for a name the enum lacks.
            SubscriptionType = (SubscriptionType) Enum.Parse (typeof (SubscriptionType), json.Get ("subscription", "Free"));
            CanGetMobileTrial = json.Get ("canGetMobileTrial", false);
            IsFollowed = json.Get ("isFollowed", false);
            FollowerCount = json.Get<long> ("followerCount");
            FollowingCount = json.Get<long> ("followingCount");
            TrackCount = json.Get<long> ("trackCount");
            PlaylistCount = json.Get<long> ("playlistCount");
        }

        internal void SetFollowed (bool followed)
        {
            // The count moves only when the state actually flips; for example, 10 followers and
            // SetFollowed(true) while not followed gives 11, and a second identical call leaves
            // 11.
            if (IsFollowed != followed)
                FollowerCount += followed ? 1 : -1;
            IsFollowed = followed;
        }
    }

    // Numbered as third-party apps read them (a trial was 1).
    public enum SubscriptionType
    {
        Free = 0,
        Unlimited = 2
    }
}
