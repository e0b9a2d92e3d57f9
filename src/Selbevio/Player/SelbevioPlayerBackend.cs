using System;
using System.Collections.Generic;
using System.Linq;
using Hyena;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Ipc;
using Selbevio.Net;
using Selbevio.Player.Ipc;

namespace Selbevio.Player
{
    // The player in the player process: its play sequence (shuffled or not, repeated or not), the
    // audio stream of the current track, and its state, sent to the front ends over the message bus.
    // A platform subclass plays the stream.
    public abstract class SelbevioPlayerBackend
    {
        /// <summary>
        /// tracks holds keys in the source's order; order holds indices into tracks, and position
        /// is an index into order. The play sequence the front ends see is order mapped through
        /// tracks.
        /// </summary>
        const string TAG = "SelbevioPlayerBackend";

        readonly AudioStreamManager stream_manager = new AudioStreamManager ();
        readonly Random random = new Random ();
        List<ObjectKey> tracks = new List<ObjectKey> ();
        List<int> order = new List<int> ();
        /// <summary>
        /// -1 only before the first source loads. LoadSource always sets 0 or more, so an empty
        /// source leaves 0 with an empty order, which PlayLoadedSource treats as out of range.
        /// </summary>
        int position = -1;
        /// <summary>
        /// A percent from 0 to 100, reset to 0 each time a track starts loading.
        /// </summary>
        int download_progress;
        AudioStream prebuffer_stream;

        protected SelbevioPlayerBackend ()
        {
            EventReporter.Player = this;
            // Messages are handled on the main thread, one batch at a time in the order they
            // arrive.
            MessageBus.MessagesAvailable += (sender, e) => ThreadAssist.ProxyToMain (() => {
                foreach (var message in e.Messages)
                    HandleMessage (message);
            });
        }

        // Loads the audio streams the player plays; the platform's stream server uses it too.
        public AudioStreamManager StreamManager { get { return stream_manager; } }

        public abstract IMessageBus MessageBus { get; }
        protected abstract PlaybackEventReporter EventReporter { get; }
        protected virtual bool PrebufferNextTrack { get { return false; } }
        public virtual bool UsesOneStream { get { return false; } }
        public abstract double Volume { get; set; }
        public abstract TimeSpan Position { get; }
        public abstract bool CanPause { get; }
        public abstract bool CanSeek { get; }
        public abstract void Play ();
        public abstract void Pause ();
        public abstract void SeekTo (int msec);
        public abstract void TransitionTrack (bool manual);
        protected abstract void LoadStreamForPlayback ();

        // Raised when the state changes, or a widget asks for it.
        public event Action StateChanged;

        public virtual TimeSpan Duration {
            get { return CurrentTrack == null ? TimeSpan.Zero : CurrentTrack.Duration; }
        }

        public PlayerStatus CurrentStatus { get; private set; }
        public PlayerStatus PreviousStatus { get; private set; }
        public bool IsPaused { get { return CurrentStatus == PlayerStatus.Paused; } }
        public bool IsPlaying { get { return CurrentStatus == PlayerStatus.Playing; } }
        public ObjectKey? CurrentSourceKey { get; private set; }
        public Track CurrentTrack { get; private set; }
        public AudioStream CurrentStream { get; private set; }
        public bool Shuffle { get; private set; }
        public RepeatMode Repeat { get; private set; }

        public PlaybackKey CurrentPlaybackKey {
            get { return CurrentStream != null ? CurrentStream.PlaybackKey : PlaybackKey.Empty; }
        }

        public PlaybackKey NextTrackKey {
            get {
                // Computed as for an automatic advance, so with track repeat this is the current
                // track's own key. The Version is always 0.
                int next = NextPosition (false);
                return next < 0 ? PlaybackKey.Empty : new PlaybackKey (tracks [order [next]], 0);
            }
        }

        // The position after the current one: the same track again when it repeats (unless skipped
        // by hand), the first after the last when the queue repeats, else -1 at the end.
        int NextPosition (bool manual)
        {
            // An empty order has no next, even when the queue repeats.
            if (order.Count == 0)
                return -1;
            if (Repeat == RepeatMode.Track && !manual)
                return position;
            if (position + 1 < order.Count)
                return position + 1;
            return Repeat == RepeatMode.Queue ? 0 : -1;
        }

        void HandleMessage (Message message)
        {
            var load = message as LoadSourceMessage;
            if (load != null) {
                // The track data sent along is registered first, so PlayLoadedSource finds those
                // tracks loaded and does not fetch them.
                foreach (JsonObject json in load.TrackData)
                    ModelFactory.FromJson (json);
                LoadSource (load.SourceKey, load.TrackKeys, load.StartIndex, load.Shuffle);
                return;
            }
            var command = message as PlayerCommandMessage;
            if (command != null) {
                HandleCommand (command.Command, command.Value);
                return;
            }
            if (message is SettingChangedMessage)
                Session.Settings.ReloadFromDisk ();
            else if (message is HelloMessage || message is PlayerWidgetRefreshMessage)
                SendState ();
        }

        public void HandleCommand (PlayerCommand command, int value)
        {
            switch (command) {
            case PlayerCommand.Play: Play (); break;
            case PlayerCommand.Pause: Pause (); break;
            case PlayerCommand.TogglePlay: if (IsPlaying) Pause (); else Play (); break;
            case PlayerCommand.Next: SkipNext (true); break;
            case PlayerCommand.Previous: SkipPrevious (); break;
            case PlayerCommand.Stop: Stop (); break;
            case PlayerCommand.Seek: SeekTo (value); break;
            case PlayerCommand.Shuffle: SetShuffle (value != 0); break;
            case PlayerCommand.Repeat: Repeat = (RepeatMode) value; SendState (); break;
            case PlayerCommand.Jump: Jump (value); break;
            }
        }

        void LoadSource (ObjectKey source, IList<ObjectKey> keys, int start, bool shuffle)
        {
            CurrentSourceKey = source;
            tracks = keys.ToList ();
            Shuffle = shuffle;
            order = Enumerable.Range (0, tracks.Count).ToList ();
            // Clamped into range: with 5 tracks a start of 7 gives 4 and a start of -1 gives 0.
            // With no tracks it gives 0 past an empty order, so playback stops.
            position = Math.Max (0, Math.Min (start, tracks.Count - 1));
            if (shuffle)
                ShuffleOrder (start >= 0 && start < tracks.Count ? start : -1);
            PlayLoadedSource (true);
        }

        // Shuffles the order, the given track first.
        void ShuffleOrder (int first)
        {
            // random.Next is never negative, so the key -1 sorts the pinned track ahead of all
            // others. OrderBy takes each key once, so the random keys hold still during the sort.
            // A first of -1 matches no index.
            order = order.OrderBy (i => i == first ? -1 : random.Next ()).ToList ();
            position = 0;
        }

        void SetShuffle (bool shuffle)
        {
            Shuffle = shuffle;
            // The track index, not the position, so the same track stays current across the
            // reorder.
            int current = position >= 0 && position < order.Count ? order [position] : -1;
            if (shuffle) {
                ShuffleOrder (current);
            } else {
                order = Enumerable.Range (0, tracks.Count).ToList ();
                // Unshuffled, position and track index are the same; with no current track it
                // falls back to the first.
                position = Math.Max (0, current);
            }
            SendState ();
        }

        // Plays the track at a position of the play sequence, as the front ends see it.
        void Jump (int index)
        {
            // Out-of-range indexes, including any sent while nothing is loaded, are ignored.
            if (index < 0 || index >= order.Count)
                return;
            position = index;
            TransitionTrack (true);
            PlayLoadedSource (true);
        }

        // Plays the track at the position: its audio stream, then the platform's player.
        protected void PlayLoadedSource (bool manual)
        {
            // A position outside the order, as with an empty source, stops instead of playing.
            if (position < 0 || position >= order.Count) {
                Stop ();
                return;
            }
            var key = tracks [order [position]];
            CurrentTrack = ModelFactory.GetInstance<Track> (key);
            download_progress = 0;
            OnStatusChanged (PlayerStatus.Contacting);
            if (!CurrentTrack.IsLoaded) {
                // The reply may arrive after a skip, so only a track that is still current opens
                // its stream. A null result still goes on to open it.
                var track = CurrentTrack;
                Session.WebService.Call ("get", SelbevioService.Args ("keys", key.ToString ()), o => (JsonArray) o, result => {
                    if (result.Result != null)
                        foreach (var json in result.Result)
                            ModelFactory.FromJson ((JsonObject) json);
                    if (CurrentTrack == track)
                        OpenStream (key, manual);
                });
            } else {
                OpenStream (key, manual);
            }
        }

        // High quality when the setting says always, or Wi-Fi only and the device is on Wi-Fi.
        static bool HighQuality {
            get {
                var setting = Session.EnableHighQualityStreams;
                return setting == HighQualityStreamSetting.Network || (setting == HighQualityStreamSetting.Wifi && Session.IsWifiConnectionAvailable);
            }
        }

        // The prebuffered stream serves its track, unless a skip by hand reset the player that had
        // read from it: that one reads it again from the start, which a stream that was read has passed.
        void OpenStream (ObjectKey key, bool manual)
        {
            var stream = prebuffer_stream != null && prebuffer_stream.PlaybackKey.ObjectKey == key && (!manual || prebuffer_stream.Position == 0) ? prebuffer_stream
                : stream_manager.Load (new PlaybackKey (key, 0), HighQuality, manual);
            // Cleared whether it was used or not, so a later PreloadNextTrack loads afresh.
            prebuffer_stream = null;
            // The old stream is unloaded only when it differs, so a stream kept for this track is
            // not unloaded from under itself.
            if (CurrentStream != null && CurrentStream != stream)
                stream_manager.Unload (CurrentStream);
            CurrentStream = stream;
            // Each outcome once: the handlers are added before the stream is looked at, so one
            // that becomes ready meanwhile may be seen twice, and is not missed.
            bool loaded = false, failed = false;
            Action ready = () => ThreadAssist.ProxyToMain (() => {
                // Ignored for a stream that is no longer current, after a failure was handled, or
                // once loaded. A stream that loaded and then fails still reports its error once.
                if (CurrentStream != stream || failed || (loaded && !stream.Failure.HasValue))
                    return;
                if (stream.Failure.HasValue) {
                    failed = true;
                    // Only NotFound leaves playback running, because the player moves on to the
                    // next track.
                    NotifyError (new TrackPlaybackErrorMessage {
                        Message = String.Format ("{0} for track {1}", stream.Failure.Value, key),
                        TrackKey = key, PlaybackInfoError = stream.Failure.Value,
                        StopPlayback = stream.Failure.Value != TrackPlaybackInfoError.NotFound
                    });
                    // A missing track that repeats is skipped as by hand, to the next one
                    if (stream.Failure.Value == TrackPlaybackInfoError.NotFound)
                        SkipNext (Repeat == RepeatMode.Track);
                    else
                        Stop ();
                    return;
                }
                loaded = true;
                LoadStreamForPlayback ();
            });
            stream.Ready += s => ready ();
            stream.Error += (s, error, e) => ready ();
            // Covers a stream that became ready or failed before the handlers were added.
            if (stream.IsReady || stream.Failure.HasValue)
                ready ();
            if (UsesOneStream)
                FollowDownload (stream);
        }

        // With one stream the platform's player reports no buffering: the stream's own download is
        // the progress, and once it is whole the next track preloads.
        void FollowDownload (AudioStream stream)
        {
            Action whole = () => ThreadAssist.ProxyToMain (() => {
                SendStreamDownloadProgress (stream.PlaybackKey, 1, true);
                // A stream that was replaced meanwhile still reports 100 but preloads nothing.
                if (stream == CurrentStream)
                    PreloadNextTrack ();
            });
            stream.DownloadProgress += s => {
                // For example, 3,000 of 12,000 bytes gives 25. An unknown length of 0 gives 0, so
                // nothing is sent. Only a rise above the last percent is sent, and a whole stream
                // is left to whole.
                int percent = s.TotalLength > 0 ? (int) (100 * s.BytesBuffered / s.TotalLength) : 0;
                if (percent > download_progress && !s.IsFullyLoaded)
                    ThreadAssist.ProxyToMain (() => SendStreamDownloadProgress (s.PlaybackKey, percent / 100.0, false));
            };
            stream.FullyLoaded += s => whole ();
            // Covers a stream that was already whole before the handler was added.
            if (stream.IsFullyLoaded)
                whole ();
        }

        public void SkipNext (bool manual)
        {
            int next = NextPosition (manual);
            // At the end the position stays on the last track and the current stream is kept; only
            // the status goes to Stopped.
            if (next < 0) {
                OnEndOfSource ();
                return;
            }
            position = next;
            TransitionTrack (manual);
            PlayLoadedSource (manual);
        }

        // Back to the start of the track when it has played a while, else the previous track.
        public void SkipPrevious ()
        {
            // More than 3 seconds in, or at the first position, restarts the track. The first
            // position never wraps to the last, even when the queue repeats.
            if (Position > TimeSpan.FromSeconds (3) || position <= 0) {
                SeekTo (0);
                return;
            }
            position--;
            TransitionTrack (true);
            PlayLoadedSource (true);
        }

        public void PreloadNextTrack ()
        {
            var next = NextTrackKey;
            // Nothing to do when the platform does not prebuffer, there is no next track, one is
            // already loading, or the next is the current track, as with track repeat or a
            // one-track queue that repeats.
            if (!PrebufferNextTrack || next == PlaybackKey.Empty || prebuffer_stream != null || next.ObjectKey == CurrentPlaybackKey.ObjectKey)
                return;
            var stream = prebuffer_stream = stream_manager.Load (next, HighQuality, false);
            stream.Ready += s => ThreadAssist.ProxyToMain (() => {
                // OpenStream clears the field once it takes the stream, so a late Ready is not
                // passed on.
                if (prebuffer_stream == stream)
                    OnPrebufferStreamReady (stream);
            });
        }

        protected virtual void OnPrebufferStreamReady (AudioStream stream)
        {
        }

        protected virtual void OnEndOfSource ()
        {
            OnStatusChanged (PlayerStatus.Stopped);
        }

        public virtual void Stop ()
        {
            if (CurrentStream != null)
                stream_manager.Unload (CurrentStream);
            CurrentStream = null;
            // Reported even when no track was playing.
            EventReporter.TrackEnded ();
            OnStatusChanged (PlayerStatus.Stopped);
        }

        protected virtual void OnStatusChanged (PlayerStatus newStatus)
        {
            // PreviousStatus moves only on a real change, but the state goes out on every call.
            if (newStatus != CurrentStatus) {
                PreviousStatus = CurrentStatus;
                CurrentStatus = newStatus;
            }
            SendState ();
        }

        public void OnPositionChanged ()
        {
            SendState ();
        }

        public virtual void NotifyError (ErrorMessage error)
        {
            Log.Warning (TAG, "Playback error: {0}", error.Message);
            MessageBus.Send (error);
        }

        protected void NotifyTrackReady ()
        {
            EventReporter.TrackStarted (CurrentTrack, CurrentSourceKey ?? ObjectKey.Empty);
        }

        protected void NotifyTrackEnded ()
        {
            EventReporter.TrackEnded ();
        }

        protected void NotifyManualPause ()
        {
            EventReporter.TrackPaused ();
        }

        protected void NotifyManualResume ()
        {
            EventReporter.TrackResumed ();
        }

        public void SendStreamDownloadProgress (PlaybackKey key, double progress, bool finished)
        {
            // Progress for any other track, such as a prebuffered one, is dropped. The Version is
            // not compared.
            if (key.ObjectKey != CurrentPlaybackKey.ObjectKey)
                return;
            // Truncated and capped: 0.456 gives 45 and 1.2 gives 100. A finished stream always
            // gives 100.
            download_progress = finished ? 100 : (int) Math.Min (100, progress * 100);
            SendState ();
        }

        void SendState ()
        {
            MessageBus.Send (new PlayerStateMessage {
                Status = CurrentStatus,
                Position = (int) Position.TotalMilliseconds,
                Duration = (int) Duration.TotalMilliseconds,
                SourceKey = CurrentSourceKey ?? ObjectKey.Empty,
                Sequence = order.Select (i => tracks [i]).ToList (),
                Index = position,
                Shuffle = Shuffle,
                Repeat = Repeat,
                DownloadProgress = download_progress
            });
            // Copied first, so a handler removed in the meantime is not called on null.
            var handler = StateChanged;
            if (handler != null)
                handler ();
        }
    }
}
