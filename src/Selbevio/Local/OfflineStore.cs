/*
 * Keeps the list of sources the user syncs, saved in sync.json with the service's JSON for each
 * source and for their tracks, so the models can be rebuilt through ModelFactory without the
 * network. OfflineStore changes the list and saves it; OfflineSyncCoordinator then drives the
 * downloads: Query asks the service for fresh JSON of the sources and tracks and queues each track
 * with no local file, and DownloadNext hands these to AudioStore one at a time, going back to
 * Query when the queue empties. Pausing stops the loop between steps, and each state change is
 * reported back to the store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Hyena;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Net;

namespace Selbevio.Local
{
    // The sources the user syncs to the device, kept in the file store as the service described them,
    // with their tracks (so that they show and play without it), and the coordinator that syncs them.
    public class OfflineStore
    {
        readonly AudioStore audio_store;
        readonly ListModel<Source> sources = new ListModel<Source> ();

        public OfflineStore (AudioStore audioStore)
        {
            audio_store = audioStore;
            if (File.Exists (ListPath)) {
                var saved = (JsonObject) new Deserializer (File.ReadAllText (ListPath)).Deserialize ();
                // Track models are built here only through ModelFactory; the results aren't kept
                // in this class.
                foreach (var json in saved.Get<JsonArray> ("tracks"))
                    ModelFactory.FromJson ((JsonObject) json);
                foreach (var json in saved.Get<JsonArray> ("sources"))
                    sources.Add (ModelFactory.FromJson<Source> (json));
            }
            // Marked loaded even when nothing was saved, so an empty list counts as loaded.
            sources.IsLoaded = true;
            // The coordinator is created after the list is filled and starts in Idle.
            SyncCoordinator = new OfflineSyncCoordinator (this, audioStore);
            SyncCoordinator.SyncStateChanged += OnSyncCoordinatorStateChanged;
        }

        static string ListPath { get { return FileStore.Instance.GetPath ("sync.json"); } }

        public OfflineSyncCoordinator SyncCoordinator { get; private set; }

        // Raised when a source is added or removed.
        public event EventHandler SourcesChanged;

        public ListModel<Source> Sources { get { return sources; } }

        public bool IsSynced (Source source)
        {
            return sources.Contains (source);
        }

        public bool IsSyncing (Source source)
        {
            // A source counts as syncing only during Query, Download or Options, and only while it
            // is the one being downloaded for.
            return SyncCoordinator.IsActive && SyncCoordinator.CurrentSource == source;
        }

        /// <summary>
        /// Any source not being downloaded for reports 0, whether it is synced or not.
        /// </summary>
        public int SyncProgress (Source source)
        {
            return IsSyncing (source) ? SyncCoordinator.SourceProgress : 0;
        }

        public void AddSource (Source source)
        {
            // A duplicate is ignored, so adding a source twice saves and syncs it once.
            if (sources.Contains (source))
                return;
            sources.Add (source);
            Changed ();
            // Saved and announced first, then AutoSync may start a sync that includes it.
            SyncCoordinator.OnSourcesChanged (true);
        }

        // The source goes, with the tracks that no other synced source holds.
        public void RemoveSource (Source source)
        {
            if (!sources.Remove (source))
                return;
            // Tracks is read after the source is gone, so kept holds only the other sources'
            // tracks; a track that another source also holds keeps its audio.
            var kept = new HashSet<ObjectKey> (Tracks);
            // A source whose PlayableKeys is null removes no audio.
            foreach (var track in (source.PlayableKeys ?? new ObjectKey [0]).Where (t => !kept.Contains (t)))
                audio_store.Remove (track);
            Changed ();
            SyncCoordinator.OnSourcesChanged (false);
        }

        // The tracks' keys of the sources, as far as they are known.
        internal IEnumerable<ObjectKey> Tracks {
            // Sources with unknown PlayableKeys add nothing, and Distinct drops tracks that
            // several sources share.
            get { return sources.SelectMany (s => s.PlayableKeys ?? new ObjectKey [0]).Distinct (); }
        }

        internal void Save ()
        {
            var saved = new JsonObject { { "sources", new JsonArray () }, { "tracks", new JsonArray () } };
            // Sources without JSON are left out of the file, so after a restart they are no longer
            // in the list.
            saved.Get<JsonArray> ("sources").AddRange (sources.Where (s => s.Json != null).Select (s => (object) s.Json));
            // Each track model is looked up in ModelFactory by key; tracks without JSON are
            // skipped.
            saved.Get<JsonArray> ("tracks").AddRange (Tracks.Select (k => ModelFactory.GetInstance (k).Json).Where (j => j != null));
            File.WriteAllText (ListPath, saved.ToString ());
        }

        void Changed ()
        {
            // Saves before raising SourcesChanged, so listeners find the file up to date.
            Save ();
            var handler = SourcesChanged;
            if (handler != null)
                handler (this, EventArgs.Empty);
        }

        /// <summary>
        /// Called with the old and the new state on each state change of the coordinator; the base
        /// does nothing.
        /// </summary>
        protected virtual void OnSyncCoordinatorStateChanged (OfflineSyncCoordinator.SyncState oldstate, OfflineSyncCoordinator.SyncState newstate)
        {
        }
    }

    // Syncs the offline store's sources: Query finds the tracks still to download, Download fetches
    // them one by one, Options records what is synced, then Query looks again until nothing is left.
    public class OfflineSyncCoordinator : INotifyPropertyChanged
    {
        const string TAG = "OfflineSyncCoordinator";

        /// <summary>
        /// State reports Syncing in place of the three active steps Query, Download and Options.
        /// </summary>
        public enum SyncState
        {
            Off,
            Offline,
            Idle,
            Query,
            Download,
            Options,
            Paused,
            Syncing
        }

        // Starts, pauses and resumes the sync.
        public class SyncController
        {
            readonly OfflineSyncCoordinator coordinator;

            internal SyncController (OfflineSyncCoordinator coordinator)
            {
                this.coordinator = coordinator;
            }

            public event Action Updated;

            public bool IsPaused { get; private set; }

            public void Start ()
            {
                // Resuming starts again from Query, rebuilding the queue, because Pause left the
                // step at Paused and Run only returns early for an active step.
                IsPaused = false;
                coordinator.Run ();
                OnUpdated ();
            }

            public void Pause ()
            {
                IsPaused = true;
                // Only the state changes; a download already handed to AudioStore still finishes,
                // and its callback stops at DownloadNext's IsPaused check.
                coordinator.SetState (SyncState.Paused);
                OnUpdated ();
            }

            internal void OnUpdated ()
            {
                var handler = Updated;
                if (handler != null)
                    handler ();
            }
        }

        readonly OfflineStore store;
        readonly AudioStore audio_store;
        /// <summary>
        /// Each entry pairs a track with the source it is synced for; a track in two sources is
        /// queued once, under the first of them.
        /// </summary>
        readonly Queue<Tuple<Source, ObjectKey>> pending = new Queue<Tuple<Source, ObjectKey>> ();
        /// <summary>
        /// total is the queue length at the last Query and done the downloads finished since;
        /// Progress is derived from the two.
        /// </summary>
        int total, done;

        internal OfflineSyncCoordinator (OfflineStore store, AudioStore audioStore)
        {
            this.store = store;
            audio_store = audioStore;
            Controller = new SyncController (this);
            // Set directly, so no SyncStateChanged is raised for the initial state.
            step = SyncState.Idle;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event Action<SyncState, SyncState> SyncStateChanged;

        public SyncController Controller { get; private set; }
        SyncState step;

        // Query, Download and Options are the steps of a sync: its state is Syncing.
        public SyncState State {
            get { return IsActive ? SyncState.Syncing : step; }
        }
        public Source CurrentSource { get; private set; }
        public int Progress { get; private set; }
        public int SourceProgress { get; private set; }
        public int FailedCount { get; private set; }

        public bool IsActive {
            get { return step == SyncState.Query || step == SyncState.Download || step == SyncState.Options; }
        }

        void SetState (SyncState state)
        {
            var old = step;
            // Setting the same state returns early, so neither SyncStateChanged nor the
            // controller's Updated is raised.
            if (old == state)
                return;
            step = state;
            var handler = SyncStateChanged;
            if (handler != null)
                handler (old, state);
            Controller.OnUpdated ();
        }

        void SetProperty (string name)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler (this, new PropertyChangedEventArgs (name));
        }

        // A source was added or removed: an added one syncs now where auto sync allows it.
        internal void OnSourcesChanged (bool added)
        {
            // A removal doesn't stop a sync in progress; it only notifies the controller's
            // listeners.
            if (added)
                AutoSync ();
            else
                Controller.OnUpdated ();
        }

        // Syncs what the sources still lack (what they have gained among it), if the auto-sync
        // setting allows it here.
        public void AutoSync ()
        {
            var setting = Session.EnableAutoSyncing;
            // Network allows any connection and Wifi only a Wi-Fi one; any other setting doesn't
            // start a sync here.
            bool allowed = setting == AutoSyncSetting.Network || (setting == AutoSyncSetting.Wifi && Session.IsWifiConnectionAvailable);
            // Run itself returns early when a sync is already active, and sets Offline when the
            // service can't be reached.
            if (allowed && !Controller.IsPaused && Session.IsAuthenticated) {
                Run ();
                return;
            }
            // Not syncing: the state follows the network as it is now.
            if (!IsActive && !Controller.IsPaused)
                SetState (Session.IsSelbevioServiceAccessible ? SyncState.Idle : SyncState.Offline);
            Controller.OnUpdated ();
        }

        void Run ()
        {
            // One sync at a time: a call during Query, Download or Options does nothing.
            if (IsActive)
                return;
            if (!Session.IsSelbevioServiceAccessible) {
                SetState (SyncState.Offline);
                return;
            }
            // Progress is reset and announced before the query, so listeners see 0 while it runs.
            Progress = 0;
            SetProperty ("Progress");
            Query ();
        }

        // Every source's tracks that are not stored yet.
        void Query ()
        {
            SetState (SyncState.Query);
            // A copy, so the reply is matched against the sources that were asked about even if
            // the list changes before it arrives.
            var sources = store.Sources.ToList ();
            // Sources and known tracks go in one comma-separated list, e.g. "p1,a2,t3,t4".
            var keys = String.Join (",", sources.Select (s => s.ObjectKey).Concat (store.Tracks).Select (k => k.ToString ()));
            Session.WebService.Call ("get", SelbevioService.Args ("keys", keys), o => (JsonArray) o, result => {
                // Paused while the query was asked: it stays paused, and a resume queries again.
                if (Controller.IsPaused)
                    return;
                if (result.Result == null) {
                    SetState (SyncState.Offline);
                    return;
                }
                // Each returned object is passed to ModelFactory, and then the store is saved.
                foreach (var json in result.Result)
                    ModelFactory.FromJson ((JsonObject) json);
                store.Save ();
                pending.Clear ();
                var queued = new HashSet<ObjectKey> ();
                // Tracks already on disk are skipped, and a track that several sources share is
                // queued once, for the first of them.
                foreach (var source in sources)
                    foreach (var track in source.PlayableKeys)
                        if (AudioStore.GetLocalFile (track) == null && queued.Add (track))
                            pending.Enqueue (Tuple.Create (source, track));
                total = pending.Count;
                done = 0;
                FailedCount = 0;
                // Nothing to fetch: the sync ends at 100 without passing through Download or
                // Options.
                if (total == 0) {
                    Progress = 100;
                    SetProperty ("Progress");
                    SetState (SyncState.Idle);
                } else {
                    SetState (SyncState.Download);
                    DownloadNext ();
                }
            });
        }

        void DownloadNext ()
        {
            // While paused, the rest of the queue stays, but a resume calls Run, which queries
            // again and rebuilds it.
            if (Controller.IsPaused)
                return;
            if (pending.Count == 0) {
                SetState (SyncState.Options);
                CurrentSource = null;
                // Queries again while at least one download succeeded, to pick up tracks the
                // sources gained meanwhile; if every download failed, e.g. 3 of 3, it stops at
                // Idle instead of looping.
                if (FailedCount < total)
                    Query ();
                else
                    SetState (SyncState.Idle);
                return;
            }
            var next = pending.Dequeue ();
            // CurrentSource is announced only when the queue moves on to another source's tracks.
            if (CurrentSource != next.Item1) {
                CurrentSource = next.Item1;
                SetProperty ("CurrentSource");
            }
            audio_store.Download (next.Item2, stored => {
                if (!stored) {
                    FailedCount++;
                    Log.Warning (TAG, "Could not sync {0}", next.Item2);
                }
                done++;
                // Counts this source's tracks still queued; e.g. 10 playable keys with 3 left
                // gives 100 - 100 * 3 / 10 = 70, and Math.Max keeps an empty key list from
                // dividing by zero.
                var left = pending.Count (p => p.Item1 == next.Item1);
                SourceProgress = 100 - 100 * left / Math.Max (1, next.Item1.PlayableKeys.Count);
                // Integer division, so 1 of 3 done gives 33; total is at least 1 here, because
                // Query starts downloads only with a non-empty queue.
                Progress = 100 * done / total;
                SetProperty ("Progress");
                // A failure doesn't stop the loop; each callback moves on to the next queued
                // track.
                DownloadNext ();
            });
        }
    }
}
