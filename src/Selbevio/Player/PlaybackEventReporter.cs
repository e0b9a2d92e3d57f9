using System;
using Selbevio.Data;
using Selbevio.Net;

namespace Selbevio.Player
{
    // Reports to the service the tracks the user has listened to: a play counts once half the
    // track (at most 30 seconds of it) has played, counted by the platform's timer ticks.
    public abstract class PlaybackEventReporter
    {
        /// <summary>
        /// Each tick adds half a second, so the subclass's timer must fire every 0.5 s for the
        /// count to match listening time.
        /// </summary>
        const double TICK_SECONDS = 0.5;

        Track track;
        ObjectKey source;
        double listened;
        bool reported;

        public SelbevioPlayerBackend Player { get; internal set; }

        protected abstract void StartEventTimer ();
        protected abstract void StopEventTimer ();

        internal void TrackStarted (Track playing, ObjectKey sourceKey)
        {
            track = playing;
            source = sourceKey;
            listened = 0;
            reported = false;
            StartEventTimer ();
        }

        internal void TrackPaused ()
        {
            StopEventTimer ();
        }

        internal void TrackResumed ()
        {
            if (track != null && !reported)
                StartEventTimer ();
        }

        internal void TrackEnded ()
        {
            StopEventTimer ();
            // For example, a 3-minute track counts at min(30, 90) = 30 s, which is 60 ticks; a
            // 40-second track counts at 20 s, which is 40 ticks.
            if (track != null && !reported && listened >= Math.Min (30, track.Duration.TotalSeconds / 2))
                Report ();
            // From here on, ticks and TrackResumed do nothing until the next TrackStarted.
            track = null;
        }

        // A seek back to the start plays the track again: a new listen, as when it started.
        public void TrackSeek (TimeSpan position)
        {
            // Only a seek to zero or before resets the count. Any other seek keeps what has been
            // heard.
            if (track == null || position > TimeSpan.Zero)
                return;
            listened = 0;
            reported = false;
            if (Player != null && Player.IsPlaying)
                StartEventTimer ();
        }

        protected void NotifyEventTimerTick ()
        {
            if (track == null || reported)
                return;
            listened += TICK_SECONDS;
            if (listened >= Math.Min (30, track.Duration.TotalSeconds / 2))
                Report ();
        }

        void Report ()
        {
            // Set before the call, so later ticks or TrackEnded can't report the same play twice.
            reported = true;
            StopEventTimer ();
            Session.WebService.Call ("addPlay", SelbevioService.Args ("track", track.ObjectKey, "source", source), o => true, null);
        }
    }
}
