/*
 * Downloads a track's audio on a thread-pool task and exposes it as a read-only, forward-only
 * Stream that a player can read while bytes are still arriving. AudioStreamManager.Load creates
 * the AudioStream and starts Download, which asks the service for playback info and then copies
 * either a synced local file or the HTTP response into the stream through Copy. The downloader and
 * the reader share the stream's buffer under one lock: Append, Finish, Fail and Dispose pulse it,
 * and Read waits on it. The stream's events are raised on the download thread, outside the lock.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Hyena;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Local;
using Selbevio.Net;

namespace Selbevio.Player
{
    // A track's audio as it downloads: readable from the start while the rest arrives. It becomes
    // Ready when its length is known, and reports progress until it is FullyLoaded.
    public class AudioStream : Stream
    {
        readonly object sync = new object ();
        /// <summary>
        /// This holds every byte received so far. Its Position is shared by the writer and the
        /// reader, so each sets it under the lock before use.
        /// </summary>
        readonly MemoryStream buffer = new MemoryStream ();
        /// <summary>
        /// This is the reader's own offset into the buffer, kept apart from buffer.Position.
        /// </summary>
        long position;

        internal AudioStream (PlaybackKey key, bool highQuality, bool manualPlay)
        {
            PlaybackKey = key;
            IsHighQuality = highQuality;
            IsManualPlay = manualPlay;
            // The status stays OK until SetReady records the response's own status, and a local
            // file also reports OK.
            StatusCode = HttpStatusCode.OK;
        }

        public PlaybackKey PlaybackKey { get; internal set; }
        public bool IsHighQuality { get; private set; }
        public bool IsManualPlay { get; private set; }
        /// <summary>
        /// This is zero until SetReady, so Length reads 0 before the stream is Ready.
        /// </summary>
        public int TotalLength { get; private set; }
        public string ContentRange { get; private set; }
        public HttpStatusCode StatusCode { get; private set; }
        public bool IsOfflineStreamable { get; internal set; }
        public bool IsReady { get; private set; }
        public bool IsDisposed { get; private set; }
        public bool IsFullyLoaded { get; private set; }
        public TrackPlaybackInfoError? Failure { get; private set; }
        public long BytesBuffered { get { lock (sync) return buffer.Length; } }

        public event Action<AudioStream> Ready;
        public event Action<AudioStream> DownloadProgress;
        public event Action<AudioStream> FullyLoaded;
        public event Action<AudioStream, TrackPlaybackInfoError, Exception> Error;

        internal void SetReady (int totalLength, HttpStatusCode status, string contentRange)
        {
            TotalLength = totalLength;
            StatusCode = status;
            ContentRange = contentRange;
            IsReady = true;
            Raise (Ready);
        }

        internal void Append (byte [] data, int count)
        {
            lock (sync) {
                // Writes always go at the end, because Read may have moved the shared position.
                buffer.Position = buffer.Length;
                buffer.Write (data, 0, count);
                Monitor.PulseAll (sync);
            }
            Raise (DownloadProgress);
        }

        internal void Finish ()
        {
            lock (sync) {
                // Waiting readers wake and return 0 once they have used up the buffer.
                IsFullyLoaded = true;
                Monitor.PulseAll (sync);
            }
            Raise (FullyLoaded);
        }

        internal void Fail (TrackPlaybackInfoError error, Exception e)
        {
            lock (sync) {
                // Bytes already buffered stay readable after a failure, and Read returns 0 only
                // once they are used up.
                Failure = error;
                Monitor.PulseAll (sync);
            }
            var handler = Error;
            if (handler != null)
                handler (this, error, e);
        }

        void Raise (Action<AudioStream> handler)
        {
            if (handler != null)
                handler (this);
        }

        // Waits for the bytes at the position until the stream is fully loaded, failed or disposed.
        public override int Read (byte [] data, int offset, int count)
        {
            lock (sync) {
                // Read waits at most one second at a time and re-checks after each pulse or
                // timeout. For example, with 16384 bytes buffered and position 16384, a Read
                // blocks until the next Append makes the buffer 32768 long, then returns up to
                // count bytes from offset 16384.
                while (position >= buffer.Length && !IsFullyLoaded && !IsDisposed && Failure == null)
                    Monitor.Wait (sync, 1000);
                // This is reached only when the stream is loaded, failed or disposed and nothing
                // is left to read.
                if (position >= buffer.Length)
                    return 0;
                buffer.Position = position;
                int read = buffer.Read (data, offset, count);
                position += read;
                return read;
            }
        }

        protected override void Dispose (bool disposing)
        {
            lock (sync) {
                // This wakes blocked readers, and Copy sees IsDisposed before its next chunk and
                // stops reading the source.
                IsDisposed = true;
                Monitor.PulseAll (sync);
            }
            base.Dispose (disposing);
        }

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return false; } }
        /// <summary>
        /// This is the expected length given to SetReady, not BytesBuffered.
        /// </summary>
        public override long Length { get { return TotalLength; } }
        public override long Position { get { return position; } set { throw new NotSupportedException (); } }
        public override void Flush () { }
        public override long Seek (long offset, SeekOrigin origin) { throw new NotSupportedException (); }
        public override void SetLength (long value) { throw new NotSupportedException (); }
        public override void Write (byte [] data, int offset, int count) { throw new NotSupportedException (); }

        public override string ToString ()
        {
            return PlaybackKey.ToString ();
        }
    }

    // Loads tracks' audio: a synced track from the device, else from the service, which says
    // first whether the user may play it.
    public class AudioStreamManager
    {
        const string TAG = "AudioStreamManager";
        /// <summary>
        /// One client is shared by every download.
        /// </summary>
        static readonly HttpClient http = new HttpClient ();

        public AudioStream Load (PlaybackKey key, bool highQuality, bool manualPlay, string range = null)
        {
            var stream = new AudioStream (key, highQuality, manualPlay);
            // Load returns at once, and callers follow the download through the stream's events.
            Task.Run (() => Download (stream, range));
            return stream;
        }

        public void Unload (AudioStream stream)
        {
            // Disposing stops the download at its next chunk and releases blocked readers.
            stream.Dispose ();
        }

        static void Download (AudioStream stream, string range)
        {
            try {
                // This is non-null when the track is synced to the device.
                var local = AudioStore.GetLocalFile (stream.PlaybackKey.ObjectKey);
                // The service says first whether the user may play the track; a synced one asks it too
                // unless offline (or the network fails), and only its audio comes from the file.
                JsonObject json = null;
                if (local == null || Session.IsSelbevioServiceAccessible) {
                    var info = Session.WebService.Invoke ("getPlaybackInfo", SelbevioService.Args (
                        "track", stream.PlaybackKey.ObjectKey, "highQuality", stream.IsHighQuality));
                    if (info.ErrorCode != null && (local == null || info.ErrorCode != "network")) {
                        stream.Fail (ToError (info.ErrorCode), null);
                        return;
                    }
                    json = info.Result as JsonObject;
                }
                if (local != null) {
                    stream.IsOfflineStreamable = true;
                    // A local file is copied with its own length and an OK status, and the range
                    // is not used.
                    using (var file = File.OpenRead (local))
                        Copy (file, (int) file.Length, HttpStatusCode.OK, null, stream);
                    return;
                }
                // The key takes the version the service reported before the download starts.
                stream.PlaybackKey = new PlaybackKey (stream.PlaybackKey.ObjectKey, json.Get<long> ("version"));
                using (var request = new HttpRequestMessage (HttpMethod.Get, json.Get<string> ("url"))) {
                    if (range != null)
                        request.Headers.TryAddWithoutValidation ("Range", range.StartsWith ("bytes=") ? range : "bytes=" + range);
                    // ResponseHeadersRead returns once the headers arrive, so the body is streamed
                    // into the AudioStream chunk by chunk rather than buffered whole.
                    using (var response = http.SendAsync (request, HttpCompletionOption.ResponseHeadersRead).GetAwaiter ().GetResult ()) {
                        if (!response.IsSuccessStatusCode) {
                            // A 404 maps to NotFound, and any other failure status to
                            // InvalidStream.
                            stream.Fail (response.StatusCode == HttpStatusCode.NotFound ? TrackPlaybackInfoError.NotFound : TrackPlaybackInfoError.InvalidStream, null);
                            return;
                        }
                        var content_range = response.Content.Headers.ContentRange;
                        using (var body = response.Content.ReadAsStreamAsync ().GetAwaiter ().GetResult ())
                            Copy (body, (int) (response.Content.Headers.ContentLength ?? json.Get<long> ("length")), response.StatusCode,
                                content_range == null ? null : content_range.ToString (), stream);
                    }
                }
            } catch (Exception e) {
                Log.Warning (TAG, e, "Could not load {0}", stream.PlaybackKey);
                // Network exceptions, including HttpClient timeouts that surface as
                // TaskCanceledException, become NetworkError, and anything else becomes Other.
                stream.Fail (e is HttpRequestException || e is IOException || e is TaskCanceledException ? TrackPlaybackInfoError.NetworkError : TrackPlaybackInfoError.Other, e);
            }
        }

        static void Copy (Stream from, int length, HttpStatusCode status, string contentRange, AudioStream to)
        {
            // Ready fires before the first byte, with the length the caller passed in.
            to.SetReady (length, status, contentRange);
            var chunk = new byte [16384];
            int n;
            // The copy stops at the end of the source or once the stream is disposed, and Finish
            // is called in both cases.
            while (!to.IsDisposed && (n = from.Read (chunk, 0, chunk.Length)) > 0)
                to.Append (chunk, n);
            to.Finish ();
        }

        static TrackPlaybackInfoError ToError (string code)
        {
            // Any code not listed maps to Other.
            switch (code) {
            case "not_allowed": return TrackPlaybackInfoError.NotAllowed;
            case "not_found": return TrackPlaybackInfoError.NotFound;
            case "playing_elsewhere": return TrackPlaybackInfoError.PlayingElsewhere;
            case "invalid_token": return TrackPlaybackInfoError.BadToken;
            case "network": return TrackPlaybackInfoError.NetworkError;
            default: return TrackPlaybackInfoError.Other;
            }
        }
    }
}
