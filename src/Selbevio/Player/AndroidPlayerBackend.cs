/*
 * Drives playback on Android through a manager of one or more media players, audio focus and
 * remote controls, and a shared tick timer. Loading a track cycles to the active player: if that
 * player has already prebuffered the same stream it counts as prepared at once, otherwise it
 * prepares asynchronously and the listener's OnPrepared later calls Play, which starts the audio
 * through HandleAudioFocus. When buffering reaches 100% the base is asked to preload the next
 * track, which OnPrebufferStreamReady loads into the idle player when there is more than one, and
 * a completed track skips ahead. HardPause records a deliberate pause so focus changes cannot
 * resume playback, and a pause left for ten minutes stops the player.
 */
using System;
using System.Timers;
using Android.App;
using Android.Content;
using Android.Media;
using Android.Net.Wifi;
using Android.OS;
using Hyena;
using Selbevio;
using Selbevio.Data;
using Selbevio.Ipc;
using Selbevio.Net.Secret;
using Selbevio.Player.Ipc;
using Selbevio.Util;

namespace Selbevio.Player
{
    sealed class AndroidPlayerBackend : SelbevioPlayerBackend
    {
        const string TAG = "AndroidPlayerBackend";
        /// <summary>
        /// Pause schedules a stop after this long. Play, Stop and both reset paths cancel it.
        /// </summary>
        private static readonly TimeSpan PAUSE_TIMEOUT = TimeSpan.FromMinutes (10);

        protected override bool PrebufferNextTrack { get { return true; } }

        private MediaPlayerManager mp_manager;
        private MediaPlayerListener mp_listener;

        private bool player_prepared;
        /// <summary>
        /// Guards last_buffer_percent, which buffering callbacks compare and raise and
        /// InitializeMediaPlayer resets to zero for each new stream.
        /// </summary>
        private object buffer_mutex = new object ();
        private int last_buffer_percent;

        private AndroidPlaybackEventReporter event_reporter = new AndroidPlaybackEventReporter ();
        protected override PlaybackEventReporter EventReporter { get { return event_reporter; } }
        private AndroidPlayerMessageBus message_bus = new AndroidPlayerMessageBus { ListenToConnections = true };

        public AndroidPlayerBackend (Context context, ComponentName remoteControlReceiver) : base ()
        {
            RemoteControls = new RemoteControlHelper (context, remoteControlReceiver);

            mp_listener = new MediaPlayerListener (this);
            mp_manager = new MediaPlayerManager (DeviceHelper.AvailableMediaPlayers, mp_listener);
            // Every focus change re-runs HandleAudioFocus, which may pause, duck or resume
            // playback.
            RemoteControls.AudioFocusChange += (sender, args) => HandleAudioFocus ();
        }

        /// <summary>
        /// Releases media buttons and audio focus at finalization in case they are still held.
        /// </summary>
        ~AndroidPlayerBackend ()
        {
            RemoteControls.UnregisterMediaButtons (true);
            RemoteControls.AbandonFocus ();
        }

        public RemoteControlHelper RemoteControls { get; private set; }

        /// <summary>
        /// True only when the prepared flag is set and an active player exists. The setter changes
        /// only the flag.
        /// </summary>
        private bool IsPrepared
        {
            get { return player_prepared && mp_manager.ActiveMediaPlayer != null; }
            set { player_prepared = value; }
        }

        public override bool UsesOneStream {
            get {
                return DeviceHelper.DeviceRequiresChunkedEncoding;
            }
        }

        public override IMessageBus MessageBus {
            get {
                return message_bus;
            }
        }

        public Messenger InboundMessenger {
            get {
                return message_bus.InboundMessenger;
            }
        }

        public event Action<ErrorMessage> PlaybackError;

        /// <summary>
        /// Sticky: Pause(true) and Stop set it, Pause(false) leaves it as it is, and only Play
        /// clears it, when the player is prepared but not playing.
        /// </summary>
        public bool HardPause { get; private set; }

        public override void NotifyError (ErrorMessage error)
        {
            base.NotifyError (error);

            // The handler is copied to a local before the null check and the call.
            Action<ErrorMessage> handler = PlaybackError;
            if (handler != null)
                handler (error);
        }

        protected override void OnStatusChanged (PlayerStatus newStatus)
        {
            RemoteControls.SetStatus (newStatus);

            // If we are stopping then lose our focus.. this lets other
            // media players know they can resume the audio state if any
            // were previously playing
            if (newStatus == PlayerStatus.Stopped)
                RemoteControls.AbandonFocus ();

            base.OnStatusChanged (newStatus);
        }

        protected override void OnEndOfSource ()
        {
            // Both the active and the prebuffer player are reset before the base handles the end
            // of the source.
            ResetMediaPlayers ();
            base.OnEndOfSource ();
        }

        protected override void LoadStreamForPlayback ()
        {
            // The stream must belong to the current track, otherwise loading throws before any
            // player state changes.
            if (CurrentTrack == null || base.CurrentStream.PlaybackKey != CurrentTrack.ObjectKey)
                throw new InvalidOperationException ("Invalid stream track key; does not match CurrentTrack or CurrentTrack is null");

            try {
                OnStatusChanged (PlayerStatus.Loading);

                bool is_prepared = InitializeMediaPlayer (base.CurrentStream);

                RemoteControls.RequestFocus ();
                RemoteControls.RegisterMediaButtons (true);
                RemoteControls.SetCurrentTrack (CurrentTrack, null);

                // A prebuffered player will not report prepared again, so its OnPrepared is called
                // directly to continue into Play.
                if (is_prepared)
                    mp_listener.OnPrepared (mp_manager.ActiveMediaPlayer);
            } catch (Exception e) {
                Log.Error (TAG, e, "Exception creating and preparing our media player for track {0}!", CurrentTrack);
                // Setup failures go through the listener's error path with the active player, so
                // its active-player check passes; the listener clears the prepared flag, reports
                // the error and may skip to the next track.
                mp_listener.OnError (mp_manager.ActiveMediaPlayer, MediaError.Unknown, 0);
            }
        }

        protected override void OnPrebufferStreamReady (AudioStream stream)
        {
            // With a single player there is nowhere to prebuffer, so the ready stream is not
            // loaded here.
            if (!mp_manager.HasMultiplePlayers)
                return;

            Log.Info (TAG, "Initializing prebuffer media player");
            mp_manager.ResetNextPlayer ();

            SelbevioMediaPlayer prebuffer_player = mp_manager.NextMediaPlayer;
            prebuffer_player.SetDataSource (stream);
            prebuffer_player.PrepareAsync ();
        }

        private bool InitializeMediaPlayer (AudioStream stream)
        {

            // This method pauses, swaps the player, loads the new stream
            // if needed (else returns already prepared), and resets buffer mutex

            // Cycle player handles pausing the current player if necessary
            mp_manager.CyclePlayers ();
            SelbevioMediaPlayer new_player = mp_manager.ActiveMediaPlayer;

            // If the current player has already loaded this stream because
            // of a prebuffer, there is no need to reload and we expect it
            // to have called OnPrepared after the media stream started loading
            bool is_prepared = false;
            // The stream object is compared by reference, so only the exact prebuffered stream is
            // reused without reloading.
            if (new_player.Stream == stream) {
                if (new_player.IsPrepared)
                    is_prepared = true;
            } else {
                // For a different stream the newly active player is reset and prepared
                // asynchronously; is_prepared stays false and the listener's OnPrepared finishes
                // the load.
                ResetActivePlayer ();
                new_player = mp_manager.ActiveMediaPlayer;
                new_player.SetDataSource (stream);
                new_player.PrepareAsync ();
            }

            lock (buffer_mutex) {
                // Starting from zero lets buffering on the new stream trigger the next-track
                // preload again.
                last_buffer_percent = 0;
            }

            return is_prepared;
        }

        /// <summary>
        /// Resets only the active player and keeps any prebuffered next player. ResetMediaPlayers
        /// below clears both.
        /// </summary>
        private void ResetActivePlayer ()
        {
            CancelPauseTimeoutFuture ();

            event_reporter.StopEventTimer (true);
            mp_manager.ResetActivePlayer ();

            IsPrepared = false;
            OnPositionChanged ();
        }

        private void ResetMediaPlayers ()
        {
            CancelPauseTimeoutFuture ();

            event_reporter.StopEventTimer (true);
            mp_manager.ResetAllPlayers ();

            IsPrepared = false;
            OnPositionChanged ();
        }

        public override double Volume { get { return 100; } set { } }

        public override TimeSpan Position {
            get {
                // Position comes from the active player in milliseconds, and is zero whenever the
                // player is not prepared.
                return IsPrepared
                        ? TimeSpan.FromMilliseconds (mp_manager.ActiveMediaPlayer.CurrentPosition)
                        : TimeSpan.Zero;
            }
        }

        public override TimeSpan Duration {
            get {
                // The player's duration is used only when it is positive. A value of zero or less,
                // such as from a stream whose length is unknown, falls back to the base duration.
                return IsPrepared && mp_manager.ActiveMediaPlayer.Duration > 0
                        ? TimeSpan.FromMilliseconds (mp_manager.ActiveMediaPlayer.Duration)
                        : base.Duration;
            }
        }

        public override bool CanPause {
            get { return true; }
        }

        public override bool CanSeek {
            get { return DeviceHelper.DeviceCanSeek; }
        }

        public override void Stop ()
        {
            // HardPause is set first so a later gain of focus cannot restart audio, and the
            // Stopped status releases focus before the players are reset.
            HardPause = true;
            OnStatusChanged (PlayerStatus.Stopped);
            ResetMediaPlayers ();
            base.Stop ();
        }

        public override void TransitionTrack (bool manual)
        {
            // Let gapless playback continue naturally, otherwise reset player
            if (manual)
                ResetMediaPlayers ();
            else
                ResetActivePlayer ();
        }

        public override void Play ()
        {
            CancelPauseTimeoutFuture ();

            // Three cases: prepared and paused restarts through HandleAudioFocus, prepared and
            // already playing does nothing, and not prepared reloads the current source if one
            // exists.
            if (IsPrepared) {
                if (!mp_manager.ActiveMediaPlayer.IsPlaying) {
                    RemoteControls.RequestFocus ();
                    HardPause = false;
                    HandleAudioFocus ();

                    // A manual resume is reported only when the previous status was Paused.
                    if (PreviousStatus == PlayerStatus.Paused)
                        NotifyManualResume ();
                }
            } else if (CurrentSourceKey != null) {
                // Reloading later reaches OnPrepared, which calls Play again once the player is
                // ready.
                OnStatusChanged (PlayerStatus.Contacting);
                base.PlayLoadedSource (true);
            }
        }

        public override void Pause ()
        {
            Pause (true);
        }

        public void Pause (bool hardPause)
        {
            // ORed so a soft pause never clears an earlier hard one. For example Pause(true)
            // followed by a focus-loss Pause(false) keeps HardPause true.
            HardPause = HardPause || hardPause;

            if (IsPrepared && mp_manager.ActiveMediaPlayer.IsPlaying) {
                mp_manager.ActiveMediaPlayer.Pause ();
                event_reporter.StopEventTimer (true);
                NotifyManualPause ();

                // The callback runs on the main handler and checks IsPaused when it fires, so a
                // resume in the meantime prevents the stop.
                pause_timeout_future = Future.ScheduleOnce (PAUSE_TIMEOUT, () => {
                    Log.Info (TAG, "Stopping player due to inactivity");
                    if (IsPaused)
                        Stop ();
                }, ThreadAssist.ProxyToMainHandler);
            }

            // The status becomes Paused even when nothing was playing, unless the player is
            // already Stopped, so a Stop status is never replaced.
            if (CurrentStatus != PlayerStatus.Stopped)
                OnStatusChanged (PlayerStatus.Paused);
        }

        ICancelable pause_timeout_future;

        private void CancelPauseTimeoutFuture ()
        {
            if (pause_timeout_future != null) {
                pause_timeout_future.Cancel ();
                pause_timeout_future = null;
            }
        }

        public override void SeekTo (int msec)
        {
            // Seeks are ignored until the player is prepared. A performed seek is also reported to
            // the event reporter.
            if (IsPrepared) {
                Log.Info (TAG, "Seeking to position {0}", msec);
                mp_manager.ActiveMediaPlayer.SeekTo (msec);
                event_reporter.TrackSeek (TimeSpan.FromMilliseconds (msec));
            }
        }

        /// <summary>
        /// Checks in order: an unprepared player does nothing, total focus loss pauses softly, a
        /// hard pause leaves the player alone, and otherwise the volume is set and playback starts
        /// if it was not running.
        /// </summary>
        private void HandleAudioFocus ()
        {
            if (!IsPrepared) {
                return;
            }

            if (RemoteControls.Focus == AudioFocus.NoFocusNoDuck) {
                // The pause is soft, leaving HardPause unchanged, so regaining focus later runs
                // this method again and resumes.
                if (IsPlaying)
                    Pause (false);
                return;
            }

            if (HardPause) {
                return;
            }

            // Full focus plays at volume 1.0, and any other remaining focus state ducks to 0.1.
            float volume = RemoteControls.Focus == AudioFocus.Focused ? 1.0f : 0.1f;
            mp_manager.ActiveMediaPlayer.SetVolume (volume, volume);

            // check if we're supposed to be playing, but not actually

            if (!HardPause && !mp_manager.ActiveMediaPlayer.IsPlaying) {
                mp_manager.ActiveMediaPlayer.Start ();
                event_reporter.StartEventTimer (true);

                OnStatusChanged (PlayerStatus.Playing);
            }
        }

        class MediaPlayerListener : ISelbevioMediaPlayerListener
        {
            private AndroidPlayerBackend player;
            public MediaPlayerListener (AndroidPlayerBackend player)
                : base ()
            {
                this.player = player;
            }

            public void OnCompletion (SelbevioMediaPlayer mp)
            {
                // Callbacks from any player other than the active one are ignored. For example, a
                // prebuffer player finishing PrepareAsync does not start playback;
                // InitializeMediaPlayer reads its IsPrepared flag when that player becomes active.
                if (mp != player.mp_manager.ActiveMediaPlayer)
                    return;

                player.NotifyTrackEnded ();

                player.SkipNext (false);
            }

            public void OnPrepared (SelbevioMediaPlayer mp)
            {
                if (mp != player.mp_manager.ActiveMediaPlayer)
                    return;

                player.IsPrepared = true;
                // If the user paused while preparing, the player is marked ready but not started;
                // a later Play finds it prepared and starts it.
                if (player.IsPaused) {
                    Log.Info (TAG, "OnPrepared ignored, since now paused");
                    return;
                }

                player.OnStatusChanged (PlayerStatus.Prepared);
                player.Play ();
                player.NotifyTrackReady ();
            }

            public void OnSeekComplete (SelbevioMediaPlayer mp)
            {
                if (mp != player.mp_manager.ActiveMediaPlayer)
                    return;

                player.OnPositionChanged ();
            }

            public void OnBufferingUpdate (SelbevioMediaPlayer mp, int percent) 
            {
                if (mp != player.mp_manager.ActiveMediaPlayer)
                    return;

                if (player.UsesOneStream || !player.IsPrepared)
                    return;

                // percentage is 0-100 but we need 0-1 (approximation for display)
                // add 0.5% to compensate for integer rounding loss
                double playback_percentage = percent / 100.0 + 0.005;
                player.SendStreamDownloadProgress (player.CurrentPlaybackKey, playback_percentage, false);

                lock (player.buffer_mutex) {
                    // buffer updates are called at least once per second from the player,
                    // so if we haven't increased the last percent, don't trigger a new preload
                    if (percent <= player.last_buffer_percent) {
                        return;
                    }

                    player.last_buffer_percent = percent;
                }

                // triggers when the entire track has been received
                if (percent == 100) {
                    // This happens at most once per stream, because a repeated 100 fails the
                    // increase check under the lock above.
                    player.PreloadNextTrack ();
                }
            }

            public bool OnInfo (SelbevioMediaPlayer mp, MediaInfo what, int extra)
            {
                if (mp != player.mp_manager.ActiveMediaPlayer)
                    return false;
                Log.Info (TAG, "OnInfo Called, What={0}, Extra={1}", what, extra);
                // Returning true marks the info event as handled for the active player.
                return true;
            }

            public bool OnError (SelbevioMediaPlayer mp, MediaError error, int what)
            {
                if (mp != player.mp_manager.ActiveMediaPlayer)
                    return false;

                player.IsPrepared = false;
                PlaybackKey pl_key = player.CurrentPlaybackKey;
                string message = String.Format ("MediaPlayer.OnError Called, Error={0}, What={1}, Track={2}", error, what, pl_key);
                // Playback stops when the player is paused or there is no next track; otherwise
                // the error is reported and playback skips to the next track.
                bool stop = player.IsPaused || player.NextTrackKey == PlaybackKey.Empty || player.NextTrackKey.ObjectKey == ObjectKey.Empty;
                Log.Error (TAG, message);

                var error_message = new TrackPlaybackErrorMessage {
                    TrackKey = pl_key,
                    PlaybackInfoError = TrackPlaybackInfoError.Other,
                    Message = message,
                    StopPlayback = stop,
                };
                player.NotifyError (error_message);
                if (!stop)
                    player.SkipNext (false);

                // Returning true marks the error as handled.
                return true;
            }
        }

        /// <summary>
        /// One repeating timer serves two clients, the base reporter's event ticks and the player's
        /// position updates. Each client has its own flag, so one can stop without silencing the
        /// other.
        /// </summary>
        class AndroidPlaybackEventReporter : PlaybackEventReporter{
            private Timer event_timer;
            private bool base_event_tick_enabled;
            private bool player_tick_enabled;

            public AndroidPlaybackEventReporter () : base ()
            {
                // Events need to be posted on main thread, doing it here because tests start
                // off the main thread and (incorrectly) new up an event reporter which then tries
                // to create timers off the UI thread and that gets ignored.

                ThreadAssist.ProxyToMain (delegate {
                    // Ticks every 500 ms, repeats automatically and starts disabled until a
                    // StartEventTimer call.
                    event_timer = new Timer (500);
                    event_timer.Enabled = false;
                    event_timer.AutoReset = true;
                    event_timer.Elapsed += delegate (object o, ElapsedEventArgs e) {
                        if (base_event_tick_enabled) {
                            base.NotifyEventTimerTick ();
                        }
                        if (player_tick_enabled) {
                            AndroidPlayerBackend backend = base.Player as AndroidPlayerBackend;
                            if (backend != null) {
                                backend.OnPositionChanged ();
                            }
                        }
                    };
                });

            }


            ~AndroidPlaybackEventReporter () {
                event_timer.Stop ();
            }

            protected override void StartEventTimer () {
                StartEventTimer (false);
            }

            /// <summary>
            /// Starts the timer if it is not running, then enables only the caller's flag:
            /// fromPlayer true turns on position ticks, false turns on base event ticks.
            /// </summary>
            public void StartEventTimer (bool fromPlayer) {
                if (!event_timer.Enabled) {
                    event_timer.Start ();
                }

                if (fromPlayer) {
                    player_tick_enabled = true;
                } else {
                    base_event_tick_enabled = true;
                }
            }

            protected override void StopEventTimer () {
                StopEventTimer (false);
            }

            public void StopEventTimer (bool fromPlayer) {
                if (fromPlayer) {
                    player_tick_enabled = false;
                } else {
                    base_event_tick_enabled = false;
                }

                // Stop the timer if neither the player nor the base reporter need it
                if (!player_tick_enabled && !base_event_tick_enabled) {
                    event_timer.Stop ();
                }
            }
        }
    }
}
