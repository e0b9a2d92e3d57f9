/*
 * Keeps the UI's copy of the player's state and turns UI calls into messages for the player. The
 * static SelbevioPlayerFrontend builds command and load messages and passes them to the installed
 * implementation. That implementation sends them on its message bus, or holds them until the first
 * state message arrives. Each PlayerStateMessage that comes back overwrites status, position,
 * sequence and current track. It then raises TrackChanged if the track's key changed, and
 * StateChanged every time. Between messages, Position is derived from how long ago the last state
 * arrived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hyena;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Ipc;
using Selbevio.Modules;
using Selbevio.Net.Secret;
using Selbevio.Player.Ipc;

namespace Selbevio.Player
{
    public interface ISelbevioPlayerFrontend
    {
        IMessageBus MessageBus { get; }
        PlayerStatus Status { get; }
        TimeSpan Position { get; }
        TimeSpan Duration { get; }
        Track CurrentTrack { get; }
        Source CurrentSource { get; }
        ListModel<Track> PlaySequence { get; }
        int CurrentIndex { get; }
        bool Shuffle { get; }
        RepeatMode Repeat { get; }
        int DownloadProgress { get; }
        bool CanSeek { get; }
        event Action StateChanged;
        void SendMessage (Message message);
        void Close ();
    }

    // The player as the UI holds it: commands go to the player process, whose state comes back.
    // Commands given before the player process answers wait for it.
    public abstract class BaseSelbevioPlayerFrontend : ISelbevioPlayerFrontend
    {
        /// <summary>
        /// Messages sent before the first state message, kept in the order given; they are sent and
        /// the list emptied once that message arrives.
        /// </summary>
        readonly List<Message> pending = new List<Message> ();
        /// <summary>
        /// Set by the first PlayerStateMessage and cleared by Close, so commands sent after Close
        /// queue again until the next state message.
        /// </summary>
        bool connected;
        /// <summary>
        /// Key of the track last announced by TrackChanged, or ObjectKey.Empty when there is none.
        /// </summary>
        ObjectKey current_track;
        /// <summary>
        /// When the last state message was handled; Position counts forward from this moment.
        /// </summary>
        DateTime state_time;

        protected BaseSelbevioPlayerFrontend ()
        {
            PlaySequence = new ListModel<Track> ();
            // Each batch is handed to the main thread before handling, so properties change and
            // events fire there, in the order the batch holds them.
            MessageBus.MessagesAvailable += (sender, e) => ThreadAssist.ProxyToMain (() => {
                foreach (var message in e.Messages)
                    HandleMessage (message);
            });
            Session.SessionStatusChanged += OnSessionStatusChanged;
        }

        public abstract IMessageBus MessageBus { get; }
        public abstract double Volume { get; set; }
        public abstract bool CanPause { get; }
        public abstract bool CanSeek { get; }

        public event Action StateChanged;
        public event Action TrackChanged;

        public PlayerStatus Status { get; private set; }
        public TimeSpan Duration { get; private set; }
        public Track CurrentTrack { get; private set; }
        public Source CurrentSource { get; private set; }
        public ListModel<Track> PlaySequence { get; private set; }
        public int CurrentIndex { get; private set; }
        public bool Shuffle { get; private set; }
        public RepeatMode Repeat { get; private set; }
        public int DownloadProgress { get; private set; }
        TimeSpan reported_position;

        // The position the player reported, moved on by the time since while it plays.
        public TimeSpan Position {
            get {
                // Example: reported 30 s, last state 2 s ago and Playing gives 32 s; in any other
                // status it stays 30 s.
                var position = reported_position + (Status == PlayerStatus.Playing ? DateTime.UtcNow - state_time : TimeSpan.Zero);
                // Clamps only when a duration is known: with Duration 180 s and a computed 185 s
                // it returns 180 s, while with Duration zero the computed value is returned as is.
                return Duration > TimeSpan.Zero && position > Duration ? Duration : position;
            }
        }

        protected virtual void OnSessionStatusChanged (object sender, SessionStatusArgs args)
        {
        }

        protected virtual void HandleTrackPlaybackErrorMessage (TrackPlaybackErrorMessage message)
        {
        }

        public virtual void Close ()
        {
            connected = false;
        }

        public void SendMessage (Message message)
        {
            if (connected)
                MessageBus.Send (message);
            else
                pending.Add (message);
        }

        void HandleMessage (Message message)
        {
            // Playback errors go only to the subclass hook; they neither mark the connection nor
            // touch the state, and a message that is neither an error nor a state is ignored.
            var error = message as TrackPlaybackErrorMessage;
            if (error != null) {
                HandleTrackPlaybackErrorMessage (error);
                return;
            }
            var state = message as PlayerStateMessage;
            if (state == null)
                return;
            // The first state shows the player answers, so queued commands go out now, before this
            // state is applied.
            if (!connected) {
                connected = true;
                foreach (var waiting in pending)
                    MessageBus.Send (waiting);
                pending.Clear ();
            }
            Status = state.Status;
            // Position and duration arrive in milliseconds; the time of arrival is stored with
            // them so Position can advance.
            reported_position = TimeSpan.FromMilliseconds (state.Position);
            state_time = DateTime.UtcNow;
            Duration = TimeSpan.FromMilliseconds (state.Duration);
            Shuffle = state.Shuffle;
            Repeat = state.Repeat;
            DownloadProgress = state.DownloadProgress;
            // An empty source key means no source; otherwise the model is looked up by key, giving
            // null if it is not a Source.
            CurrentSource = state.SourceKey == ObjectKey.Empty ? null : ModelFactory.GetInstance (state.SourceKey) as Source;
            var sequence = state.Sequence;
            // Rebuilt only when the keys or their order differ: keys [a,b,c] against a held
            // [a,b,c] keep the same ListModel instance, while [a,c,b] replaces it, so holders of
            // the old instance keep showing it until given the new one.
            if (!sequence.SequenceEqual (PlaySequence.Select (t => t.ObjectKey))) {
                PlaySequence = new ListModel<Track> (sequence.Select (k => ModelFactory.GetInstance<Track> (k)));
            }
            CurrentIndex = state.Index;
            // An index of -1, or one at or past the end, yields no track.
            var track = CurrentIndex >= 0 && CurrentIndex < PlaySequence.Count ? PlaySequence [CurrentIndex] : null;
            CurrentTrack = Status == PlayerStatus.Stopped && track == null ? null : track;
            var key = CurrentTrack == null ? ObjectKey.Empty : CurrentTrack.ObjectKey;
            // TrackChanged fires only when the key changes, and before StateChanged, so handlers
            // of both already see the whole new state.
            if (key != current_track) {
                current_track = key;
                Raise (TrackChanged);
            }
            Raise (StateChanged);
        }

        static void Raise (Action handler)
        {
            if (handler != null)
                handler ();
        }
    }

    // The static face of the front end the platform installs.
    public static class SelbevioPlayerFrontend
    {
        /// <summary>
        /// Each member reads whatever implementation the container holds at the moment of the call.
        /// </summary>
        static ISelbevioPlayerFrontend Implementation {
            get { return ImplementationContainer<ISelbevioPlayerFrontend>.Implementation; }
        }

        public static IMessageBus MessageBus { get { return Implementation.MessageBus; } }
        public static PlayerStatus Status { get { return Implementation.Status; } }
        public static TimeSpan Position { get { return Implementation.Position; } }
        public static TimeSpan Duration { get { return Implementation.Duration; } }
        public static Track CurrentTrack { get { return Implementation.CurrentTrack; } }
        public static Source CurrentSource { get { return Implementation.CurrentSource; } }
        public static ListModel<Track> PlaySequence { get { return Implementation.PlaySequence; } }
        public static int CurrentIndex { get { return Implementation.CurrentIndex; } }
        public static bool Shuffle { get { return Implementation.Shuffle; } }
        public static RepeatMode Repeat { get { return Implementation.Repeat; } }
        public static int DownloadProgress { get { return Implementation.DownloadProgress; } }
        public static bool CanSeek { get { return Implementation.CanSeek; } }
        public static bool IsPlaying { get { return Status == PlayerStatus.Playing; } }

        // The source asked for last: until the player plays it, what it reports is the one before.
        static ObjectKey loading_source;

        /// <summary>
        /// Example: after LoadSource for album A while the player still reports B, this is true;
        /// once a state reports A it turns false. It is false before any LoadSource.
        /// </summary>
        public static bool IsLoadingSource {
            get { return loading_source != ObjectKey.Empty && (CurrentSource == null || CurrentSource.ObjectKey != loading_source); }
        }

        /// <summary>
        /// Handlers attach to the implementation installed at subscription time; replacing that
        /// implementation later leaves them on the old one.
        /// </summary>
        public static event Action StateChanged {
            add { Implementation.StateChanged += value; }
            remove { Implementation.StateChanged -= value; }
        }

        /// <summary>
        /// Commands that take no argument send Value 0.
        /// </summary>
        static void Command (PlayerCommand command, int value = 0)
        {
            Implementation.SendMessage (new PlayerCommandMessage { Command = command, Value = value });
        }

        public static void Load (Track track)
        {
            // A single track is loaded as its own source, holding one key, started at index 0,
            // unshuffled.
            LoadSource (track, new [] { track.ObjectKey }, 0, false);
        }

        // Plays a source's tracks from one of them, or shuffled.
        public static void LoadSource (Source source, IList<ObjectKey> tracks, int startIndex, bool shuffle)
        {
            // Recorded before the message is sent, so IsLoadingSource turns true at once, even
            // while the message waits in the queue.
            loading_source = source.ObjectKey;
            var data = new JsonArray ();
            // The JSON of each model looked up by key; models without JSON are dropped, so
            // TrackData can hold fewer entries than TrackKeys.
            data.AddRange (tracks.Select (k => ModelFactory.GetInstance (k).Json).Where (json => json != null));
            // When shuffling, StartIndex goes as -1 and the given start index is not sent.
            Implementation.SendMessage (new LoadSourceMessage {
                SourceKey = source.ObjectKey, TrackKeys = tracks, TrackData = data, StartIndex = shuffle ? -1 : startIndex, Shuffle = shuffle
            });
        }

        public static void Play () { Command (PlayerCommand.Play); }
        public static void Pause () { Command (PlayerCommand.Pause); }
        public static void TogglePlay () { Command (PlayerCommand.TogglePlay); }
        public static void Stop () { Command (PlayerCommand.Stop); }
        public static void SkipNext () { Command (PlayerCommand.Next); }
        public static void SkipPrevious () { Command (PlayerCommand.Previous); }
        /// <summary>
        /// The value is the target position in milliseconds.
        /// </summary>
        public static void SeekTo (int msec) { Command (PlayerCommand.Seek, msec); }
        /// <summary>
        /// Shuffle travels as 1 or 0; repeat travels as the enum's number: None 0, Track 1, Queue
        /// 2.
        /// </summary>
        public static void SetShuffle (bool shuffle) { Command (PlayerCommand.Shuffle, shuffle ? 1 : 0); }
        public static void SetRepeat (RepeatMode mode) { Command (PlayerCommand.Repeat, (int) mode); }

        // Plays the track at an index of the play sequence.
        public static void Jump (int index) { Command (PlayerCommand.Jump, index); }

        public static void Close ()
        {
            Implementation.Close ();
        }
    }
}
