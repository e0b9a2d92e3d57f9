/*
 * Downloads and keeps the audio of tracks as files in the file store's audio directory, with
 * index.json mapping each track key to its file name. Download first asks the web service for the
 * track's playback version, then StartAudioDownload fetches the stream on a worker thread, writes
 * the file, records it in the index and returns to the main thread, where Finish hands the result
 * to the caller's callback and clears the in-progress state. Only one download is tracked at a
 * time. Every index read and write locks on the AudioStore type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Hyena;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Net;

namespace Selbevio.Local
{
    // The audio of synced tracks, as files in the file store with an index that every process reads.
    public class AudioStore
    {
        const string TAG = "AudioStore";
        static readonly HttpClient http = new HttpClient ();

        public class TrackInfo
        {
            public ObjectKey TrackKey { get; set; }
            public long PlaybackKeyVersion { get; set; }
            public Uri TrackUri { get; set; }
        }

        Action<bool> download_done;

        public AudioStore ()
        {
            // FileStore.Instance must already be set, or this throws NullReferenceException.
            Store.StateChanged += OnFileStoreStateChanged;
        }

        public FileStore Store { get { return FileStore.Instance; } }
        public TrackInfo DownloadingTrackInfo { get; private set; }
        public ObjectKey DownloadingTrackKey { get; private set; }

        protected virtual void OnFileStoreStateChanged (object sender, EventArgs e)
        {
        }

        static string IndexPath { get { return FileStore.Instance.GetPath ("audio", "index.json"); } }

        static JsonObject ReadIndex ()
        {
            // Writers take the same lock within this process; a missing index reads as an empty
            // object.
            lock (typeof (AudioStore))
                return File.Exists (IndexPath) ? (JsonObject) new Deserializer (File.ReadAllText (IndexPath)).Deserialize () : new JsonObject ();
        }

        // The file of a synced track, or null.
        public static string GetLocalFile (ObjectKey trackKey)
        {
            var name = ReadIndex ().Get<string> (trackKey.ToString ());
            var path = name == null ? null : FileStore.Instance.GetPath ("audio", name);
            // Also null when the index names a file that is gone, so callers treat the track as
            // not stored.
            return path != null && File.Exists (path) ? path : null;
        }

        public void Remove (ObjectKey trackKey)
        {
            // GetLocalFile's ReadIndex takes this lock again, which works because Monitor locks
            // are reentrant on the same thread.
            lock (typeof (AudioStore)) {
                var path = GetLocalFile (trackKey);
                if (path != null)
                    File.Delete (path);
                var index = ReadIndex ();
                index.Remove (trackKey.ToString ());
                // An empty index deletes the file instead of writing an empty object.
                if (index.Count == 0)
                    File.Delete (IndexPath);
                else
                    File.WriteAllText (IndexPath, index.ToString ());
            }
        }

        // Downloads a track's audio; done gets whether it is now stored.
        public void Download (ObjectKey trackKey, Action<bool> done)
        {
            // Replaces any earlier download's state and callback; Finish calls whichever callback
            // is set when it runs.
            DownloadingTrackKey = trackKey;
            DownloadingTrackInfo = new TrackInfo { TrackKey = trackKey };
            download_done = done;
            Session.WebService.Call ("getPlaybackInfo", SelbevioService.Args ("track", trackKey, "offline", true), o => (JsonObject) o, result => {
                if (result.Result == null) {
                    // A "network" error code tells OnDownloadFailed the download is worth trying
                    // again; the base class ignores that flag.
                    OnDownloadFailed (result.ErrorCode == "network");
                    return;
                }
                // The version becomes part of the file name, e.g. "t42.3.wav" for track t42 at
                // version 3.
                DownloadingTrackInfo.PlaybackKeyVersion = result.Result.Get<long> ("version");
                StartAudioDownload ();
            });
        }

        // Fetches the audio from DownloadingTrackInfo.TrackUri, or the service's URL for it.
        protected virtual void StartAudioDownload ()
        {
            // Captured before the task starts, so the task keeps this download's info even if a
            // later Download replaces the property.
            var info = DownloadingTrackInfo;
            Task.Run (() => {
                try {
                    // With no TrackUri set, a second, blocking getPlaybackInfo call on this worker
                    // thread supplies the URL.
                    var uri = info.TrackUri ?? PlaybackUri (info.TrackKey);
                    var name = info.TrackKey + "." + info.PlaybackKeyVersion + ".wav";
                    using (var source = http.GetStreamAsync (uri).GetAwaiter ().GetResult ())
                    using (var file = File.Create (Store.GetPath ("audio", name)))
                        source.CopyTo (file);
                    // The index names the file only after it is fully written, so a failed copy
                    // leaves a file the index doesn't point to.
                    lock (typeof (AudioStore)) {
                        var index = ReadIndex ();
                        index [info.TrackKey.ToString ()] = name;
                        File.WriteAllText (IndexPath, index.ToString ());
                    }
                    // Completion and failure both go back to the main thread, so the callbacks run
                    // there.
                    ThreadAssist.ProxyToMain (OnDownloadCompleted);
                } catch (Exception e) {
                    Log.Warning (TAG, e, "Download of {0} failed", info.TrackKey);
                    ThreadAssist.ProxyToMain (() => OnDownloadFailed (true));
                }
            });
        }

        static Uri PlaybackUri (ObjectKey trackKey)
        {
            var answer = Session.WebService.Invoke ("getPlaybackInfo", SelbevioService.Args ("track", trackKey, "offline", true));
            if (answer.Result == null)
                throw new IOException (answer.ErrorCode);
            return new Uri (((JsonObject) answer.Result).Get<string> ("url"));
        }

        protected virtual void OnDownloadCompleted ()
        {
            Finish (true);
        }

        protected virtual void OnDownloadFailed (bool tryAgain)
        {
            Finish (false);
        }

        void Finish (bool stored)
        {
            // The callback is taken and cleared before it runs, so a Download started from inside
            // it isn't reset afterwards.
            var done = download_done;
            download_done = null;
            DownloadingTrackInfo = null;
            DownloadingTrackKey = ObjectKey.Empty;
            if (done != null)
                done (stored);
        }
    }
}
