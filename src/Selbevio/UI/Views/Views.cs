/*
 * Declares the contracts between presenters and platform views: enums for header buttons, header
 * modes, scope choices and list states, and one interface per screen. Presenters drive a view only
 * through these members, setting data and state through its Set methods and listening to its
 * events. Each screen interface also serves as a navigation destination, since presenters pass its
 * type to NavigationManager. Shared shapes stack up: IListViewEvents gives item taps, IListView
 * adds load requests and state, IListModelView adds list binding, and IHeaderedView exposes a
 * header.
 */
using System;
using System.Collections.Generic;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Data.Updates;
using Selbevio.MobileCarrier.Subscription;
using Selbevio.Player;

namespace Selbevio.UI.Views
{
    // The header's button.
    public enum HeaderButton
    {
        None,
        Back,
        Reload,
        Search,
        PlayArtistRadio,
        Cancel,
        Done,
        Close,
        Edit
    }

    // The header's look; its number is the level of the header's drawables.
    public enum HeaderViewMode
    {
        TitleText,
        /// <summary>
        /// HeaderPresenter never changes a header that is in Back; it switches only between
        /// TitleText and LoggedOut.
        /// </summary>
        Back,
        Listen,
        LoggedOut
    }

    // The choices of a header's scope button.
    public enum ScopeAction
    {
        None,
        AllTracks,
        AllPlaylists,
        SyncedOnly,
        /// <summary>
        /// The activity stream sends You, Network and Everyone to the service as their lower-case
        /// names, so renaming these members changes the request.
        /// </summary>
        You,
        Network,
        Everyone,
        ThisWeek,
        LastWeek,
        TwoWeeksAgo,
        Albums,
        Artists,
        Tracks,
        Playlists
    }

    /// <summary>
    /// Presenters set Loading before a request and one of the other three when it answers: Loaded
    /// with items, Empty with none, and Error when no result came back.
    /// </summary>
    public enum ListViewState
    {
        Loading,
        Loaded,
        Empty,
        Error
    }

    /// <summary>
    /// Reload asks for a list from its start; More asks for the page after what is loaded, which
    /// the activity stream ignores once all of its total is in.
    /// </summary>
    public enum ListLoadType
    {
        Reload,
        More
    }

    public delegate void ListLoadHandler (object sender, ListLoadType type);

    public interface IHeaderView
    {
        /// <summary>
        /// Readable as well as settable, so a presenter can see Back mode and leave it in place.
        /// </summary>
        HeaderViewMode HeaderMode { get; set; }
        event EventHandler HeaderButtonActivated;
        event Action<ScopeAction> ScopeChanged;
        void SetTitle (string title);
        void SetHeaderButton (HeaderButton button);
        /// <summary>
        /// The actions are listed in display order; the activity stream passes Network, You and
        /// Everyone, with its current scope as selected.
        /// </summary>
        void RegisterScopeButton (IList<ScopeAction> actions, ScopeAction selected = ScopeAction.None);
        void DisposePresenter ();
    }

    public interface IHeaderedView
    {
        IHeaderView HeaderView { get; }
    }

    public interface INowPlayingFooterView
    {
        event EventHandler FooterActivated;
        void SetPrimaryText (string text);
        void SetSecondaryText (string text);
        void SetIconUri (Uri uri);
        /// <summary>
        /// Called with false when nothing is playing; the text and icon setters are called only
        /// when it is shown.
        /// </summary>
        void SetVisible (bool visible);
    }

    public interface IListViewEvents<T>
    {
        /// <summary>
        /// The arguments are sender, index and item. The add-to-playlist screen raises it with a
        /// null item for its new-playlist entry.
        /// </summary>
        event Action<object, int, T> ItemActivated;
        event Action<object, int, T> ItemActionActivated;
    }

    public interface IListView<T> : IListViewEvents<T>
    {
        event ListLoadHandler LoadActivated;
        /// <summary>
        /// Set by presenters to show a spinner, the list, the empty text or an error.
        /// </summary>
        ListViewState State { get; set; }
        bool ShowScrollLoadingIndicator { get; set; }
        void SetEmptyText (string primary, string secondary);
    }

    public interface IListModelView<T> : IListView<T>
    {
        event Action<object, ListModel<T>> CollectionChanged;
        void SetList (ListModel<T> list, Source headerSource = null);
        void AddRangeToList (ListModel<T> list);
    }

    public interface ISourceView
    {
        event EventHandler ActionActivated;
        event EventHandler ShuffleActivated;
        void SetImageUri (Uri uri);
        void SetText (string primary, string secondary, string tertiary);
        void SetSource (Source source);
        void SetDisplayArtists (bool displayArtists);
    }

    /// <summary>
    /// A track list whose header describes a source, and which has its own action and shuffle
    /// events.
    /// </summary>
    public interface ISourceListView : IListModelView<Track>, ISourceView, IHeaderedView
    {
    }

    /// <summary>
    /// The now-playing footer navigates to this type with no extras.
    /// </summary>
    public interface IPlayerView : ISourceListView
    {
        event EventHandler PlayPauseClicked;
        event EventHandler NextClicked;
        event EventHandler PreviousClicked;
        event EventHandler CollapseClicked;
        event EventHandler ShuffleClicked;
        event EventHandler RepeatClicked;
        event Action<int> SeekFinished;
        void OnPlayerTrackChanged ();
        void OnPlayerStatusChanged ();
        void SetPosition (string elapsed, string remaining, double progress);
        void SetDownloadProgress (int progress);
        void SetPlayPause (bool play);
        void SetTrackName (string name);
        void SetArtistName (string name);
        void SetAlbumName (string name);
        void SetFooterIconUri (Uri uri);
        void SetLargeIconUri (Uri uri);
        void SetShuffleState (bool isShuffle);
        void SetRepeatModeState (RepeatMode repeatMode);
        void SetCurrentTrackIndex (int index);
        void SetShowHeader (bool show);
        void Close ();
    }

    /// <summary>
    /// The springboard is the only shown caller that navigates here, and it passes no user extras.
    /// </summary>
    public interface ISearchView
    {
    }

    public interface IIntroView
    {
        event EventHandler LaunchSignUp;
        event EventHandler SignInActivated;
        event EventHandler DevServerActivated;
        event EventHandler ProdServerActivated;
        void OnSessionReady ();
        void SetDevServerText (string text);
        void ShowDevServerOptions (bool show);
        void SetSubscriptionExtraInfoText (string text);
    }

    public interface ISignInView
    {
        event EventHandler SignInActivated;
        string Email { get; set; }
        string Password { get; set; }
        void OnEulaRejected ();
        void OnSessionReady ();
        void OnAuthenticationStarted ();
        void OnAuthenticationFinished (bool success);
    }

    public interface ISignUpView
    {
        event EventHandler SignUpVerificationActivated;
        string Email { get; set; }
        void OnVerificationStarted ();
        void OnVerificationFinished (bool success);
        void OnSessionReady ();
    }

    public interface ISignUpRegistrationView
    {
        event EventHandler SignUpUserProfileActivated;
        event EventHandler SignUpEulaReviewed;
        string ConfirmationCode { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        /// <summary>
        /// With Password, Confirm, Gender and Birthdate, these fields line up with the arguments of
        /// SignUpValidator.CheckProfile, whose gender rule accepts only "m" or "f".
        /// </summary>
        string UserName { get; set; }
        string Password { get; set; }
        string Confirm { get; set; }
        string Location { get; set; }
        string Gender { get; set; }
        DateTime Birthdate { get; set; }
        SyrafenSignupOptions SelectedSyrafenSignupOption { get; }
        void OnUserProfileReviewed (bool valid);
        void OnAuthenticationStarted ();
        void OnAuthenticationFinished (bool success);
        void OnSessionReady ();
        void SetSyrafenRegisterOptionsVisible (bool visible);
    }

    public interface ISpringboardView
    {
        event Action<object, Type> DestinationActivated;
        /// <summary>
        /// SpringboardPresenter passes the same value for active and enabled.
        /// </summary>
        void SetDestinationEnabled (Type destination, bool active, bool enabled);
    }

    /// <summary>
    /// One of the three destinations the springboard keeps enabled while the service can't be
    /// reached.
    /// </summary>
    public interface ICollectionView : IListModelView<Artist>, IHeaderedView
    {
    }

    public interface IAlbumListView : IListModelView<Album>
    {
    }

    public interface IAlbumsInCollectionListView : IAlbumListView
    {
        event EventHandler MoreFromArtistActivated;
        void SetMoreButton (bool visible, string title);
    }

    public interface INewReleasesView : IListModelView<Album>
    {
    }

    public interface IHeavyRotationView : IListModelView<ObjectModel>, IHeaderedView
    {
    }

    public interface IHistoryView : IListModelView<ObjectModel>
    {
    }

    public interface IRecommendedView : IListModelView<RecommendedAlbum>
    {
    }

    public interface ITopChartsView : IListModelView<ObjectModel>, IHeaderedView
    {
    }

    /// <summary>
    /// The springboard enables this destination only while the player's play sequence holds
    /// something.
    /// </summary>
    public interface IQueueView : IListModelView<ObjectModel>
    {
    }

    /// <summary>
    /// Opened from a user page with the "list_type" extra set to "followers" or "following".
    /// </summary>
    public interface IUsersView : IListModelView<User>
    {
    }

    public interface ISyncManagerView : IListModelView<Source>
    {
        event EventHandler SyncButtonActivated;
        void SetPrimaryStatusText (string primary);
        void SetSecondaryStatusText (string secondary);
        void SetProgress (bool visible, int progress);
        void SetSyncButtonEnabled (bool enabled);
        void SetSyncButtonText (string text);
    }

    public interface IActivityStreamView : IListView<Update>, IHeaderedView
    {
        /// <summary>
        /// Used for a first page, or after a reload or a scope change; AddRangeToUpdateSet appends
        /// the pages that follow.
        /// </summary>
        void SetUpdateSet (UpdateSet updateSet);
        void AddRangeToUpdateSet (UpdateSet updateSet);
    }

    public interface IAddToPlaylistView : IListView<Playlist>
    {
        /// <summary>
        /// Receives only the Owned and Collaborations groups. The presenter calls Close after a
        /// playlist is added to or created.
        /// </summary>
        void SetPlaylists (IList<PlaylistGroup> groups);
        void Close ();
    }

    public interface IArtistView : IListView<ObjectModel>, IHeaderedView
    {
        event EventHandler ArtistRadioActivated;
        /// <summary>
        /// Called only once both lists have been answered.
        /// </summary>
        void SetResults (ListModel<Album> albums, ListModel<Track> tracks);
        /// <summary>
        /// Enabled only when the artist has playable keys; the loading flag is set on and off
        /// around starting the radio.
        /// </summary>
        void SetArtistRadioEnabled (bool enabled);
        void SetArtistRadioLoading (bool loading);
    }

    public interface IPlaylistsView : IListView<Playlist>, IHeaderedView
    {
        /// <summary>
        /// ownedTitle is "Your Playlists" on the own page and a name-based title on another user's.
        /// </summary>
        void SetPlaylists (IList<PlaylistGroup> groups, string ownedTitle);
    }

    public interface ISearchResultsView : IListView<ObjectModel>
    {
        /// <summary>
        /// types holds only those with a non-zero count, in a fixed order: artist, album, track,
        /// playlist, user.
        /// </summary>
        void SetResults (IList<Type> types, SplitSearchResult result);
    }

    /// <summary>
    /// The list items are destination types; activating one opens that screen for the shown user.
    /// </summary>
    public interface IUserView : IListView<Type>, IHeaderedView
    {
        event EventHandler FollowActivated;
        event EventHandler SongsActivated;
        event EventHandler PlaylistsActivated;
        event EventHandler FollowersActivated;
        event EventHandler FollowingActivated;
        void SetLoading (bool isLoading);
        void SetImageUri (Uri uri);
        void SetUser (string name, string location);
        /// <summary>
        /// Hidden on the user's own page; the text reads Follow or Unfollow.
        /// </summary>
        void SetFollow (bool visible, string text);
        void SetFollows (bool visible, string text);
        void SetCollectionCount (long songs, long playlists);
        void SetFollowerCount (long followers, long following);
        /// <summary>
        /// The user page passes heavy rotation, activity stream and history, in that order.
        /// </summary>
        void SetNavigationList (params Type [] destinations);
    }

    public interface IOAuthAuthorizationView
    {
        event EventHandler AllowOAuthActivated;
        string AppName { get; set; }
        string AppKey { get; set; }
        string AppSecret { get; set; }
        string TokenKey { get; set; }
        string TokenSecret { get; set; }
        void OnRequestingAppMetadataStarted ();
        void OnRequestingAppMetadataFinished (bool success);
        void OnOAuthStarted ();
        void OnOAuthFinished (bool success);
    }

    public interface ISettingsView
    {
        event EventHandler ConnectionStatusToggleActivated;
        event EventHandler GiftCardButtonActivated;
        event EventHandler SubscribeButtonActivated;
        event EventHandler TermsOfServiceActivated;
        event EventHandler PrivacyPolicyActivated;
        event EventHandler RefreshNeeded;
        event EventHandler SubmitLogActivated;
        event Action<object, HighQualityStreamSetting> HighQualityStreamSettingChosen;
        event Action<object, AutoSyncSetting> AutoSyncSettingChosen;
        void SetEmail (string email);
        void SetAccountType (string accountType, string subtitle);
        void SetHighQualityStreamSetting (HighQualityStreamSetting setting);
        void SetConnectionStatus (bool statusIcon, string status, bool toggleVisible, bool toggleIcon, string toggleStatus);
        void SetAutoSyncStatus (AutoSyncSetting setting);
        void SetSubscribeButtonVisible (bool visible);
        void SetGiftCardButtonEnabled (bool enabled);
        void SetSubscribeButtonTitle (string title);
        void OnGiftCardApplyStarted ();
        void OnGiftCardApplyFinished (bool success);
        void OnSubscribeStarted ();
        void OnSubscribeFinished (bool success);
        void OnStartMobileTrialStarted ();
        void OnStartMobileTrialFinished (bool success, string message);
        void OnSubmitLogStarted ();
        void OnSubmitLogFinished (bool success);
    }
}
