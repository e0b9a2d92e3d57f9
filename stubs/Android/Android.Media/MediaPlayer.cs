// Stand-in for android.media.MediaPlayer: it prepares an http URL by opening it and reading the WAV
// header, reads the audio while it plays, moves its position with the clock, and calls its listeners
// on the thread that created it, as Android does. Nothing is heard.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using Android.OS;

namespace Android.Media
{
    public enum Stream
    {
        Music = 3
    }

    public enum MediaError
    {
        Unknown = 1,
    }

    public enum MediaInfo
    {
    }

    public class MediaPlayer : Java.Lang.Object
    {
        public interface IOnCompletionListener : Android.Runtime.IJavaObject { void OnCompletion (MediaPlayer mp); }
        public interface IOnPreparedListener : Android.Runtime.IJavaObject { void OnPrepared (MediaPlayer mp); }
        public interface IOnSeekCompleteListener : Android.Runtime.IJavaObject { void OnSeekComplete (MediaPlayer mp); }
        public interface IOnBufferingUpdateListener : Android.Runtime.IJavaObject { void OnBufferingUpdate (MediaPlayer mp, int percent); }
        public interface IOnInfoListener : Android.Runtime.IJavaObject { bool OnInfo (MediaPlayer mp, MediaInfo what, int extra); }
        public interface IOnErrorListener : Android.Runtime.IJavaObject { bool OnError (MediaPlayer mp, MediaError what, int extra); }

        // Names the device's Android release, as Android's media player does.
        static readonly HttpClient http = new HttpClient { DefaultRequestHeaders = { { "User-Agent", "stagefright/1.2 (Linux;Android " + Build.VERSION.Release + ")" } } };

        readonly Handler handler = new Handler ();
        readonly object sync = new object ();
        IOnCompletionListener on_completion;
        IOnPreparedListener on_prepared;
        IOnSeekCompleteListener on_seek_complete;
        IOnBufferingUpdateListener on_buffering;
        IOnInfoListener on_info;
        IOnErrorListener on_error;

        string url;
        System.IO.Stream body;
        long data_length, bytes_read;
        int byte_rate;
        int generation;            // bumped by Reset, so a stale reader stops
        long position_ms;          // at the last start or pause
        long started_at = -1;      // uptime when playback last started, -1 while not playing
        Action completion;

        public virtual void SetOnCompletionListener (IOnCompletionListener listener) { on_completion = listener; }
        public virtual void SetOnPreparedListener (IOnPreparedListener listener) { on_prepared = listener; }
        public virtual void SetOnSeekCompleteListener (IOnSeekCompleteListener listener) { on_seek_complete = listener; }
        public virtual void SetOnBufferingUpdateListener (IOnBufferingUpdateListener listener) { on_buffering = listener; }
        public virtual void SetOnInfoListener (IOnInfoListener listener) { on_info = listener; }
        public virtual void SetOnErrorListener (IOnErrorListener listener) { on_error = listener; }

        /// <summary>
        /// The stream type is ignored here, whereas Android routes the player's output to the
        /// chosen stream.
        /// </summary>
        public void SetAudioStreamType (Stream streamtype) { }
        /// <summary>
        /// Volume is ignored, as nothing is heard; on Android these values scale each channel's
        /// output.
        /// </summary>
        public void SetVolume (float leftVolume, float rightVolume) { }

        public void SetDataSource (string path)
        {
            url = path;
        }

        public virtual void Prepare ()
        {
            int current = generation;
            // A failure here surfaces as an AggregateException, HttpRequestException or
            // InvalidDataException, whereas Android's prepare throws IOException.
            Open (current);
            new Thread (() => ReadBody (current)) { IsBackground = true }.Start ();
        }

        public virtual void PrepareAsync ()
        {
            int current = generation;
            new Thread (() => {
                try {
                    Open (current);
                } catch (Exception) {
                    Post (current, () => Error (MediaError.Unknown, -1004));
                    return;
                }
                Post (current, () => { if (on_prepared != null) on_prepared.OnPrepared (this); });
                ReadBody (current);
            }) { IsBackground = true }.Start ();
        }

        // Opens the URL and reads its WAV header: the audio's rate and length.
        void Open (int current)
        {
            var response = http.GetAsync (url, HttpCompletionOption.ResponseHeadersRead).Result.EnsureSuccessStatusCode ();
            var stream = response.Content.ReadAsStreamAsync ().Result;
            var header = new byte [44];
            int got = 0, n;
            while (got < header.Length && (n = stream.Read (header, got, header.Length - got)) > 0)
                got += n;
            // Only a WAV stream is accepted, checked by two header bytes, whereas Android's player
            // decodes many formats; rate and length are then read at fixed offsets of a 44-byte
            // header.
            if (got < header.Length || header [0] != 'R' || header [8] != 'W')
                throw new InvalidDataException ("Not a WAV stream");
            lock (sync) {
                if (current != generation)
                    return;
                body = stream;
                byte_rate = BitConverter.ToInt32 (header, 28);
                data_length = BitConverter.ToUInt32 (header, 40);
                bytes_read = 0;
            }
        }

        // Reads the audio as it arrives, reporting how much of it is buffered.
        void ReadBody (int current)
        {
            var buffer = new byte [8192];
            int last_percent = -1;
            try {
                int n;
                while ((n = body.Read (buffer, 0, buffer.Length)) > 0) {
                    int percent;
                    lock (sync) {
                        if (current != generation)
                            return;
                        bytes_read += n;
                        percent = data_length == 0 ? 100 : (int) Math.Min (100, bytes_read * 100 / data_length);
                    }
                    if (percent != last_percent) {
                        last_percent = percent;
                        Post (current, () => { if (on_buffering != null) on_buffering.OnBufferingUpdate (this, percent); });
                    }
                }
            } catch (Exception) {
                Post (current, () => Error (MediaError.Unknown, -1004));
            }
        }

        void Post (int current, Action action)
        {
            handler.Post (() => {
                if (current == generation)
                    action ();
            });
        }

        void Error (MediaError what, int extra)
        {
            Halt ();
            if (on_error == null || !on_error.OnError (this, what, extra))
                if (on_completion != null)
                    on_completion.OnCompletion (this);
        }

        public bool IsPlaying {
            get { lock (sync) return started_at >= 0; }
        }

        public int Duration {
            get { lock (sync) return byte_rate == 0 ? -1 : (int) (data_length * 1000 / byte_rate); }
        }

        public int CurrentPosition {
            get {
                lock (sync) {
                    long position = position_ms + (started_at < 0 ? 0 : SystemClock.UptimeMillis () - started_at);
                    return (int) Math.Min (position, Math.Max (0, Duration));
                }
            }
        }

        public void Start ()
        {
            lock (sync) {
                if (started_at >= 0 || byte_rate == 0)
                    return;
                started_at = SystemClock.UptimeMillis ();
            }
            ScheduleCompletion ();
        }

        public void Pause ()
        {
            Halt ();
        }

        /// <summary>
        /// Stop only pauses here, so Start resumes from the same position, whereas on Android a
        /// stopped player must be prepared again before it starts.
        /// </summary>
        public void Stop ()
        {
            Halt ();
        }

        void Halt ()
        {
            lock (sync) {
                if (started_at >= 0)
                    position_ms = CurrentPosition;
                started_at = -1;
            }
            if (completion != null)
                handler.RemoveCallbacks (completion);
            completion = null;
        }

        public void SeekTo (int msec)
        {
            bool playing = IsPlaying;
            Halt ();
            lock (sync)
                position_ms = Math.Max (0, Math.Min (msec, Duration));
            if (playing)
                Start ();
            int current = generation;
            Post (current, () => { if (on_seek_complete != null) on_seek_complete.OnSeekComplete (this); });
        }

        // Playback completes when the clock reaches the end of the audio.
        void ScheduleCompletion ()
        {
            int current = generation;
            completion = () => {
                if (current != generation || !IsPlaying)
                    return;
                if (CurrentPosition < Duration) {
                    ScheduleCompletion ();
                    return;
                }
                Halt ();
                lock (sync)
                    position_ms = Duration;
                if (on_completion != null)
                    on_completion.OnCompletion (this);
            };
            handler.PostDelayed (completion, Math.Max (0, Duration - CurrentPosition));
        }

        public virtual void Reset ()
        {
            Halt ();
            lock (sync) {
                generation++;
                if (body != null)
                    body.Dispose ();
                body = null;
                url = null;
                byte_rate = 0;
                data_length = bytes_read = position_ms = 0;
            }
        }

        /// <summary>
        /// Release only resets here, so the player can take a new source and be used again; on
        /// Android a released player cannot be reused.
        /// </summary>
        public virtual void Release ()
        {
            Reset ();
        }
    }
}
