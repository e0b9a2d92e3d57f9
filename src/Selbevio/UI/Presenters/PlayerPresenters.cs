/*
 * Three presenters drive the player screen, the sync manager and the settings, each taking its
 * data from shared singletons (the player frontend, the session and its offline store) rather than
 * from state of its own. Every constructor keeps its handlers in local variables, subscribes them
 * to the view and to the shared objects, and hands the matching unsubscriptions to OnDispose. It
 * then calls Update, which reads the current state and pushes all of it to the view. Every later
 * event runs Update again. Update returns early once Dispose has cleared View, and service answers
 * pass through ForView, so neither touches a view that has gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Data.Contexts;
using Selbevio.Data.Models;
using Selbevio.Local;
using Selbevio.Localization;
using Selbevio.Modules;
using Selbevio.MobileCarrier.Subscription;
using Selbevio.Net;
using Selbevio.Net.Secret;
using Selbevio.Player;
using Selbevio.UI.Views;
using Vernacular;

namespace Selbevio.UI.Presenters
{
    // The player screen: the current track and its source, the play sequence, and the controls.
    public class PlayerPresenter : Presenter<IPlayerView>
    {
        /// <summary>
        /// The play sequence last passed to SetList, compared by reference in Update so that the
        /// list is reset only when the frontend hands out a different sequence object.
        /// </summary>
        ListModel<Track> shown;
        /// <summary>
        /// Key of the source whose header (text, image, source) was last set, so that the header is
        /// rebuilt only when the current source changes.
        /// </summary>
        ObjectKey shown_source;

        /// <summary>
        /// Handlers are kept in locals because removing a lambda needs the same delegate instance;
        /// writing a new lambda in the OnDispose block would not match and would leave the
        /// subscription in place.
        /// </summary>
        public PlayerPresenter (IPlayerView view) : base (view)
        {
            EventHandler play_pause = (s, e) => SelbevioPlayerFrontend.TogglePlay ();
            EventHandler next = (s, e) => SelbevioPlayerFrontend.SkipNext ();
            EventHandler previous = (s, e) => SelbevioPlayerFrontend.SkipPrevious ();
            // Flips shuffle from the frontend's current value, not from anything held here.
            EventHandler shuffle = (s, e) => SelbevioPlayerFrontend.SetShuffle (!SelbevioPlayerFrontend.Shuffle);
            EventHandler repeat = (s, e) => SelbevioPlayerFrontend.SetRepeat (NextRepeatMode (SelbevioPlayerFrontend.Repeat));
            // Adds the current source to the collection or removes it; nothing happens while no
            // source is playing.
            EventHandler action = (s, e) => {
                if (SelbevioPlayerFrontend.CurrentSource != null)
                    SourceContext.ToggleCollection (SelbevioPlayerFrontend.CurrentSource);
            };
            EventHandler collapse = (s, e) => View.Close ();
            Action<int> seek = ms => SelbevioPlayerFrontend.SeekTo (ms);
            // Only the index is passed on, so a track that appears twice in the sequence plays
            // from the tapped position.
            Action<object, int, Track> jump = (s, index, track) => SelbevioPlayerFrontend.Jump (index);
            Action<object, int, Track> toggle = (s, index, track) => SourceContext.ToggleCollection (track);
            // Every state change of the frontend redraws the whole screen through Update.
            Action changed = Update;
            // The list argument is ignored; the current source is handed to the view again after
            // the collection changes.
            Action<object, ListModel<Track>> collection = (s, list) => {
                if (SelbevioPlayerFrontend.CurrentSource != null)
                    View.SetSource (SelbevioPlayerFrontend.CurrentSource);
            };
            view.PlayPauseClicked += play_pause;
            view.NextClicked += next;
            view.PreviousClicked += previous;
            view.ShuffleClicked += shuffle;
            view.RepeatClicked += repeat;
            view.ActionActivated += action;
            view.CollapseClicked += collapse;
            view.SeekFinished += seek;
            view.ItemActivated += jump;
            view.ItemActionActivated += toggle;
            view.CollectionChanged += collection;
            // This event belongs to the frontend itself, not to the view, so without its removal
            // in OnDispose the frontend would keep calling Update on this presenter after the
            // screen is gone.
            SelbevioPlayerFrontend.StateChanged += changed;
            OnDispose (() => {
                view.PlayPauseClicked -= play_pause;
                view.NextClicked -= next;
                view.PreviousClicked -= previous;
                view.ShuffleClicked -= shuffle;
                view.RepeatClicked -= repeat;
                view.ActionActivated -= action;
                view.CollapseClicked -= collapse;
                view.SeekFinished -= seek;
                view.ItemActivated -= jump;
                view.ItemActionActivated -= toggle;
                view.CollectionChanged -= collection;
                SelbevioPlayerFrontend.StateChanged -= changed;
            });
            Update ();
        }

        // None, then the whole queue, then the track, then none again.
        public static RepeatMode NextRepeatMode (RepeatMode mode)
        {
            // Traced: None gives Queue, Queue gives Track, and Track or any other value gives
            // None.
            return mode == RepeatMode.None ? RepeatMode.Queue : mode == RepeatMode.Queue ? RepeatMode.Track : RepeatMode.None;
        }

        static string Time (TimeSpan time)
        {
            // Hours appear only when there is at least one: 75 seconds shows as "1:15", and 1 h 2
            // min 5 s shows as "1:02:05".
            return time.Hours > 0 ? time.ToString (@"h\:mm\:ss") : time.ToString (@"m\:ss");
        }

        void Update ()
        {
            // The frontend's event or a loaded-tracks callback can arrive after Dispose has set
            // View to null.
            if (View == null)
                return;
            var track = SelbevioPlayerFrontend.CurrentTrack;
            var source = SelbevioPlayerFrontend.CurrentSource;
            // A null track passes null to each label.
            View.SetTrackName (track == null ? null : track.Name);
            View.SetArtistName (track == null ? null : track.ArtistName);
            View.SetAlbumName (track == null ? null : track.AlbumName);
            // Icons are set only for a track; with none, the previous icons stay.
            if (track != null) {
                View.SetFooterIconUri (track.IconUri);
                View.SetLargeIconUri (track.IconUri);
            }
            // True is passed whenever the frontend is not playing.
            View.SetPlayPause (!SelbevioPlayerFrontend.IsPlaying);
            View.SetShuffleState (SelbevioPlayerFrontend.Shuffle);
            View.SetRepeatModeState (SelbevioPlayerFrontend.Repeat);
            var position = SelbevioPlayerFrontend.Position;
            var duration = SelbevioPlayerFrontend.Duration;
            // Example: position 30 s and duration 2 min give "0:30", "-1:30" and a fraction of
            // 0.25; a zero duration gives 0 rather than a division by zero.
            View.SetPosition (Time (position), "-" + Time (duration - position),
                duration.TotalMilliseconds > 0 ? position.TotalMilliseconds / duration.TotalMilliseconds : 0);
            View.SetDownloadProgress (SelbevioPlayerFrontend.DownloadProgress);
            // The header is shown for any source except a single track.
            View.SetShowHeader (source != null && !(source is Track));
            // Repeated state changes for the same source skip this block, so the header's text and
            // image are not set again on every tick.
            if (source != null && source.ObjectKey != shown_source) {
                shown_source = source.ObjectKey;
                var album = source as Album;
                var playlist = source as Playlist;
                // The subtitle is the album's artist, the playlist's owner, or null for any other
                // source.
                View.SetText (source.Name, album != null ? album.ArtistName : playlist != null ? playlist.OwnerName : null, null);
                View.SetImageUri (source.IconUri);
                View.SetSource (source);
                View.SetDisplayArtists (!(source is Album));
            }
            // The list once its source is known (the one asked for, if any), so that its items show what
            // the source implies.
            var sequence = SelbevioPlayerFrontend.PlaySequence;
            // The reference comparison means each new sequence object is listed, and its tracks
            // are requested, once.
            if (source != null && shown != sequence && !SelbevioPlayerFrontend.IsLoadingSource) {
                shown = sequence;
                View.SetList (sequence, source);
                LoadTracks (sequence);
            }
            // The current index is set on every Update, even when the list is unchanged.
            View.SetCurrentTrackIndex (SelbevioPlayerFrontend.CurrentIndex);
            View.OnPlayerStatusChanged ();
        }

        // The sequence's tracks that are not loaded yet, from the service.
        void LoadTracks (ListModel<Track> sequence)
        {
            // Example: two unloaded tracks with keys k1 and k2 give the list ["k1", "k2"], sent
            // below as "k1,k2".
            var missing = sequence.Where (t => !t.IsLoaded).Select (t => t.ObjectKey.ToString ()).ToList ();
            // When every track is loaded, no service call is made.
            if (missing.Count == 0)
                return;
            // LoadModels calls the service's "get" method and builds each returned model through
            // ModelFactory.FromJson. It reports true only when the service returned an array, and
            // it runs nothing once the view has gone.
            LoadModels (String.Join (",", missing), answered => {
                if (!answered)
                    return;
                // The Update that follows finds shown equal to the sequence, so it neither resets
                // the list nor calls LoadTracks again, and no loop forms.
                View.OnPlayerTrackChanged ();
                Update ();
            });
        }
    }

    // The sync manager: what is synced to the device, the sync's progress, and its button.
    public class SyncManagerPresenter : Presenter<ISyncManagerView>
    {
        /// <summary>
        /// The store is read once at construction; the presenter keeps working with this instance.
        /// </summary>
        readonly OfflineStore store = Session.OfflineStore;

        public SyncManagerPresenter (ISyncManagerView view) : base (view)
        {
            var coordinator = store.SyncCoordinator;
            // The same button pauses an active sync and otherwise starts one.
            EventHandler button = (s, e) => {
                if (coordinator.IsActive)
                    coordinator.Controller.Pause ();
                else
                    coordinator.Controller.Start ();
            };
            Action updated = Update;
            Action<OfflineSyncCoordinator.SyncState, OfflineSyncCoordinator.SyncState> state = (o, n) => Update ();
            System.ComponentModel.PropertyChangedEventHandler property = (s, e) => Update ();
            EventHandler sources = (s, e) => {
                if (View != null)
                    View.SetList (store.Sources);
            };
            // The item's action button removes that source from the offline store.
            Action<object, int, Source> action = (s, i, source) => store.RemoveSource (source);
            // OpenSynced navigates to the source, asking for synced content only when the service
            // can't be reached.
            Action<object, int, Source> activated = (s, i, source) => OpenSynced (source);
            view.SyncButtonActivated += button;
            view.ItemActionActivated += action;
            view.ItemActivated += activated;
            coordinator.Controller.Updated += updated;
            coordinator.SyncStateChanged += state;
            coordinator.PropertyChanged += property;
            store.SourcesChanged += sources;
            OnDispose (() => {
                view.SyncButtonActivated -= button;
                view.ItemActionActivated -= action;
                view.ItemActivated -= activated;
                coordinator.Controller.Updated -= updated;
                coordinator.SyncStateChanged -= state;
                coordinator.PropertyChanged -= property;
                store.SourcesChanged -= sources;
            });
            view.SetList (store.Sources);
            // Empty when nothing is synced yet, otherwise Loaded; the SourcesChanged handler later
            // resets only the list.
            view.State = store.Sources.Count == 0 ? ListViewState.Empty : ListViewState.Loaded;
            Update ();
        }

        void Update ()
        {
            if (View == null)
                return;
            var coordinator = store.SyncCoordinator;
            // The tracks are read into a list once because their count is used several times
            // below.
            var tracks = store.Tracks.ToList ();
            // A song counts as synced when the audio store has a local file for it.
            int songs = tracks.Count (k => AudioStore.GetLocalFile (k) != null);
            // Failed is capped at the unsynced tracks and waiting is the rest. Example: with 10
            // tracks and 6 synced, a FailedCount of 7 gives failed 4 and waiting 0, and a
            // FailedCount of 1 gives failed 1 and waiting 3.
            int failed = Math.Min (coordinator.FailedCount, tracks.Count - songs), waiting = tracks.Count - songs - failed;
            string primary, secondary = null;
            switch (coordinator.State) {
            case OfflineSyncCoordinator.SyncState.Syncing:
                // A sync that has no current source yet is reported as starting.
                if (coordinator.CurrentSource == null) {
                    primary = Catalog.GetString ("Starting sync...");
                } else {
                    primary = Catalog.GetString ("Syncing");
                    secondary = Catalog.Format (Catalog.GetString ("Syncing {0}"), coordinator.CurrentSource.Name);
                }
                break;
            case OfflineSyncCoordinator.SyncState.Paused:
                primary = Catalog.GetString ("Sync paused");
                break;
            case OfflineSyncCoordinator.SyncState.Offline:
                primary = Catalog.GetString ("Offline: No network available");
                break;
            // Any other state reports, in order of priority: no sources, then failures, then songs
            // still waiting, else complete.
            default:
                primary = store.Sources.Count == 0 ? Catalog.GetString ("No songs to sync")
                    : failed > 0 ? Catalog.Format (Catalog.GetPluralString ("Unable to sync {0} song", "Unable to sync {0} songs", failed), failed)
                    : waiting > 0 ? Catalog.Format (Catalog.GetPluralString ("Waiting to sync {0} song", "Waiting to sync {0} songs", waiting), waiting)
                    : Catalog.GetString ("Sync complete");
                break;
            }
            // The synced count is the secondary text except while a particular source is syncing.
            if (secondary == null)
                secondary = Catalog.Format (Catalog.GetPluralString ("Synced {0} song", "Synced {0} songs", songs), songs);
            View.SetPrimaryStatusText (primary);
            View.SetSecondaryStatusText (secondary);
            View.SetProgress (coordinator.IsActive, coordinator.Progress);
            // The button reads Pause while a sync is active, Resume while one is paused, and Begin
            // otherwise.
            View.SetSyncButtonText (coordinator.IsActive ? Catalog.GetString ("Pause Sync")
                : coordinator.State == OfflineSyncCoordinator.SyncState.Paused ? Catalog.GetString ("Resume Sync") : Catalog.GetString ("Begin Sync"));
            View.SetSyncButtonEnabled (store.Sources.Count > 0);
        }
    }

    // The settings: account and subscription, connection, streaming quality and auto sync, gift
    // cards, subscribing, the log, the terms and the privacy policy.
    public class SettingsPresenter : Presenter<ISettingsView>
    {
        // Whether the account was paid when the subscribe button was last set: it is set again
        // only when that changes, so that a busy subscription keeps its progress.
        bool? shown_paid;

        public SettingsPresenter (ISettingsView view) : base (view)
        {
            // Update runs at once, so the label and button change without waiting for a connection
            // event.
            EventHandler toggle = (s, e) => { Session.IsManuallyOffline = !Session.IsManuallyOffline; Update (); };
            EventHandler gift = (s, e) => RedeemGiftCard ();
            EventHandler subscribe = (s, e) => Subscribe ();
            EventHandler terms = (s, e) => DialogManager.ShowWebAlert (SelbevioCatalog.TermsOfServiceTitle, SelbevioCatalog.TermsOfServiceUrl);
            EventHandler privacy = (s, e) => DialogManager.ShowWebAlert (Catalog.GetString ("Privacy Policy"), SelbevioCatalog.PrivacyPolicyUrl);
            // Reloads the current user from the service and then redraws.
            EventHandler refresh = (s, e) => Session.ReloadCurrentUser (u => Update ());
            EventHandler submit = (s, e) => {
                View.OnSubmitLogStarted ();
                // This callback does not go through ForView, so it checks View itself before
                // reporting the result.
                LogSubmitter.SubmitLog (ok => { if (View != null) View.OnSubmitLogFinished (ok); });
            };
            Action<object, HighQualityStreamSetting> quality = (s, setting) => { Session.EnableHighQualityStreams = setting; Update (); };
            Action<object, AutoSyncSetting> sync = (s, setting) => {
                Session.EnableAutoSyncing = setting;
                // AutoSync runs right after the setting is stored, so the new choice takes effect
                // at once.
                Session.OfflineStore.SyncCoordinator.AutoSync ();
                Update ();
            };
            EventHandler<ConnectionStatusArgs> connection = (s, e) => Update ();
            Session.ConnectionStatusChanged += connection;
            view.ConnectionStatusToggleActivated += toggle;
            view.GiftCardButtonActivated += gift;
            view.SubscribeButtonActivated += subscribe;
            view.TermsOfServiceActivated += terms;
            view.PrivacyPolicyActivated += privacy;
            view.RefreshNeeded += refresh;
            view.SubmitLogActivated += submit;
            view.HighQualityStreamSettingChosen += quality;
            view.AutoSyncSettingChosen += sync;
            OnDispose (() => {
                view.ConnectionStatusToggleActivated -= toggle;
                view.GiftCardButtonActivated -= gift;
                view.SubscribeButtonActivated -= subscribe;
                view.TermsOfServiceActivated -= terms;
                view.PrivacyPolicyActivated -= privacy;
                view.RefreshNeeded -= refresh;
                view.SubmitLogActivated -= submit;
                view.HighQualityStreamSettingChosen -= quality;
                Session.ConnectionStatusChanged -= connection;
                view.AutoSyncSettingChosen -= sync;
            });
            Update ();
        }

        void Update ()
        {
            if (View == null)
                return;
            var user = Session.CurrentUser;
            View.SetEmail (Session.Email);
            if (user != null) {
                // A paid account gets no explanatory line; a free one is told why it should
                // subscribe.
                View.SetAccountType (user.IsPaid ? Catalog.GetString ("[product_name] Unlimited") : Catalog.GetString ("Free Account"),
                    user.IsPaid ? null : Catalog.GetString ("Subscribe to listen on your mobile devices."));
                if (shown_paid != user.IsPaid)
                    View.SetSubscribeButtonVisible (!user.IsPaid);
                shown_paid = user.IsPaid;
                // The title offers a free trial whenever the user can still get one, matching the
                // branch taken in Subscribe.
                View.SetSubscribeButtonTitle (user.CanGetMobileTrial ? Catalog.GetString ("Start Free Trial") : Catalog.GetString ("Subscribe"));
            }
            var connection = Session.CurrentConnectionStatus;
            bool offline = Session.IsManuallyOffline;
            // The first argument is true only when the status equals Online exactly. The label
            // tests the WarningNoNetwork bit with a mask, so a status carrying that flag shows "No
            // Network Connection", unless the user went offline by hand, which shows "Offline".
            View.SetConnectionStatus (connection == SessionConnectionStatus.Online, offline ? Catalog.GetString ("Offline")
                : (connection & SessionConnectionStatus.WarningNoNetwork) != 0 ? Catalog.GetString ("No Network Connection") : Catalog.GetString ("Online"),
                true, false, offline ? Catalog.GetString ("Go Online") : Catalog.GetString ("Go Offline"));
            View.SetHighQualityStreamSetting (Session.EnableHighQualityStreams);
            View.SetAutoSyncStatus (Session.EnableAutoSyncing);
            // Gift cards can be redeemed only while the service is accessible.
            View.SetGiftCardButtonEnabled (Session.IsSelbevioServiceAccessible);
        }

        void RedeemGiftCard ()
        {
            var buttons = new Dictionary<DialogButtonType, DialogButtonAttributes> {
                { DialogButtonType.OK, new DialogButtonAttributes { Title = Catalog.GetString ("Redeem"), Activated = (s, e) => {
                    string code;
                    // A missing or empty code makes no call and starts no progress.
                    if (e.Values == null || !e.Values.TryGetValue ("code", out code) || String.IsNullOrEmpty (code))
                        return;
                    View.OnGiftCardApplyStarted ();
                    // The parser turns any answer into true; success is judged by
                    // result.IsSuccess, and ForView drops the answer if the view has gone.
                    Session.WebService.Call ("redeemGiftCard", SelbevioService.Args ("code", code), o => true, ForView<bool> (result => {
                        View.OnGiftCardApplyFinished (result.IsSuccess);
                        // On success the user is reloaded, so a newly paid account updates the
                        // screen; on failure an error dialog is shown.
                        if (result.IsSuccess)
                            Session.ReloadCurrentUser (u => Update ());
                        else
                            ShowError (result);
                    }));
                } } },
                { DialogButtonType.Cancel, new DialogButtonAttributes { Title = SelbevioCatalog.Cancel } }
            };
            // The input field is named "code", the key that the Redeem handler reads from the
            // dialog's values.
            DialogManager.Show (Catalog.GetString ("Redeem a Gift Card"), null, buttons,
                new List<DialogInputField> { new DialogInputField { Name = "code", Hint = Catalog.GetString ("Gift card code") } }, true);
        }

        // A mobile trial where the user can have one, else a subscription: through the carrier
        // for its customers, else the service's subscription page.
        void Subscribe ()
        {
            var user = Session.CurrentUser;
            // The trial path returns early and never reaches the paid subscription below.
            if (user != null && user.CanGetMobileTrial) {
                View.OnStartMobileTrialStarted ();
                SubscriptionUpsell.HandleStartMobileTrial (user, (ok, message) => { if (View != null) View.OnStartMobileTrialFinished (ok, message); });
                return;
            }
            View.OnSubscribeStarted ();
            // This callback serves only the carrier path: it reloads the user on success.
            SelbevioResultCallback<JsonObject> done = ForView<JsonObject> (result => {
                View.OnSubscribeFinished (result.IsSuccess);
                if (result.IsSuccess)
                    Session.ReloadCurrentUser (u => Update ());
                else
                    ShowError (result);
            });
            var helper = ImplementationContainer<ISubscriptionHelper>.Implementation;
            // The carrier path needs both the matching carrier type and a registered subscription
            // helper; otherwise the service's subscription page is used.
            if (MobileCarrier.MobileCarrierHelper.MobileCarrierType == MobileCarrier.MobileCarrierType.Syrafen && helper != null) {
                helper.SetSyrafenCarrierSubscription (done, SubscriptionOperation.Subscribe);
            } else {
                // On success the subscription page opens outside the app; the user is not reloaded
                // here.
                Session.WebService.GetSubscriptionUrl (ForView<Uri> (result => {
                    View.OnSubscribeFinished (result.IsSuccess);
                    if (result.IsSuccess)
                        NavigationManager.NavigateToExternalUri (result.Result);
                    else
                        ShowError (result);
                }));
            }
        }
    }
}
