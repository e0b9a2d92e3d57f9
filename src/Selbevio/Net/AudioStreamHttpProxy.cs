using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

using Hyena;

using Selbevio.Data;
using Selbevio.Net.Secret;
using Selbevio.Player;
using Selbevio.Util;

namespace Selbevio.Net
{
    /// <summary>
    /// Local HTTP server that hands registered streams to the media player by URL. There is one
    /// instance, and monitor guards the listener, the prefix and the stream table.
    /// </summary>
    public sealed class AudioStreamHttpProxy
    {
        public static AudioStreamHttpProxy Instance
        {
            get
            {
                return instance.Value;
            }
        }

        // Send responses chunked
        public bool SendChunked
        {
            get;
            set;
        }

        // AudioStreamManager instance, used for playback streams
        public AudioStreamManager StreamManager
        {
            get;
            set;
        }

        private const string TAG = "AudioStreamHttpProxy";

        /// <summary>
        /// C# locks are reentrant, so code that already holds monitor can call Stop, FindStream or
        /// DeregisterStream, which lock it again.
        /// </summary>
        private readonly object monitor = new object();

        private HttpListener http_listener = new HttpListener();
        private Uri uri_prefix;
        private Dictionary<string, ProxyResource> registered_streams = new Dictionary<string, ProxyResource>();

        private static readonly Lazy<AudioStreamHttpProxy> instance = new Lazy<AudioStreamHttpProxy> (() => new AudioStreamHttpProxy ());

        AudioStreamHttpProxy ()
        {
        }

        /// <summary>
        /// Drops every registration, so URLs handed out earlier stay unregistered even after a
        /// later Start.
        /// </summary>
        public void Stop ()
        {
            lock (monitor) {
                Log.Info (TAG, "Stopping");
                registered_streams.Clear ();
                http_listener.Stop ();
                Log.Info (TAG, "Stopped");
            }
        }

        public void Start ()
        {
            lock (monitor) {
                if (http_listener.IsListening) {
                    Log.Info (TAG, "Not starting; already listening");
                    return;
                }

                Log.Info (TAG, "Starting");
                string prefix = null;
                var random = new Random ();
                Exception listen_exception = null;

                // Try to start the HTTP listener on a random port; if it throws
                // because it did not succeed in binding to the port, we try
                // a few more random ports
                for (int tries = 0; tries < 100; tries++) {
                    try {
                        // The upper bound of Next is exclusive, so ports run from 49152 to 65534.
                        // Each try clears the prefixes, so only the latest port is bound.
                        prefix = String.Format ("http://localhost:{0}/m/", random.Next (49152, 65535));
                        http_listener.Prefixes.Clear ();
                        http_listener.Prefixes.Add (prefix);
                        http_listener.Start ();
                        listen_exception = null;
                        break;
                    } catch (Exception e) {
                        Log.Error (TAG, e, "Exception while starting to listen/bind");
                        listen_exception = e;
                        // A listener that failed to start is disposed; the next try needs a new one
                        http_listener = new HttpListener ();
                    }
                }

                // After 100 failed tries the last error is thrown, and uri_prefix keeps its
                // previous value.
                if (listen_exception != null) {
                    throw listen_exception;
                }

                // RegisterStream resolves against this, so streams can only be registered after a
                // successful Start.
                uri_prefix = new Uri (prefix);

                using (var wait_up_a_bit = new ManualResetEvent (false)) {
                    // We wait till the listen thread is spawned to make sure
                    // we don't get an interrupting Stop() call before the HTTP
                    // listener was able to actually get into listening mode,
                    // causing Selbevio to throw an exception and shut down
                    ThreadPool.QueueUserWorkItem (ListenThread, wait_up_a_bit);
                    // Start holds monitor while it waits. ListenThread signals before it takes the
                    // lock, so this wait cannot deadlock.
                    wait_up_a_bit.WaitOne ();
                }

                Log.Info (TAG, "Started; listening for requests at: {0}", uri_prefix);
            }
        }

        /// <summary>
        /// The length is stream.TotalLength at registration time. A reloaded stream later supplies
        /// its own length.
        /// </summary>
        public Uri RegisterStream (AudioStream stream, bool automaticallyDeregister = true)
        {
            return RegisterStream (new ProxyResource (stream.PlaybackKey, stream, stream.TotalLength, automaticallyDeregister));
        }

        public Uri RegisterStream (ObjectKey objectKey, Stream stream, int length, bool automaticallyDeregister = true)
        {
            return RegisterStream (new ProxyResource (objectKey, stream, length, automaticallyDeregister));
        }

        private Uri RegisterStream (ProxyResource resource)
        {
            lock (monitor) {
                var uri = new Uri (uri_prefix, resource.Uri);
                registered_streams.Add (uri.AbsoluteUri, resource);
                return uri;
            }
        }

        public void DeregisterStream (Uri uri)
        {
            lock (monitor) {
                registered_streams.Remove (uri.AbsoluteUri);
            }
        }

        public void ClearStreams ()
        {
            lock (monitor) {
                registered_streams.Clear ();
            }
        }

        private bool FindStream (Uri uri, out ProxyResource resource)
        {
            lock (monitor) {
                return registered_streams.TryGetValue (uri.AbsoluteUri, out resource);
            }
        }

        /// <summary>
        /// One registered stream. DirtyStream turns true once the stream has been served, and after
        /// that each request loads a fresh copy.
        /// </summary>
        private class ProxyResource
        {
            public Uri Uri { get; private set; }
            public ObjectKey ObjectKey { get; private set; }
            public Stream Stream { get; private set; }
            public long Length { get; private set; }
            public AudioStream AudioStream { get { return Stream as AudioStream; } }
            public bool AutomaticallyDeregister { get; private set; }
            public bool DirtyStream { get; set; }

            public ProxyResource (ObjectKey objectKey, Stream stream, long length, bool automaticallyDeregister)
            {
                ObjectKey = objectKey;
                Stream = stream;
                Length = length;
                AutomaticallyDeregister = automaticallyDeregister;
                DirtyStream = false;

                // A relative name resolved against a prefix ending in "/m/" stays under that path.
                // The GUID keeps two registrations of the same key apart.
                var uri = String.Format ("{0}.{1}.mp3", objectKey, Guid.NewGuid ().ToString ());
                Uri = new Uri (uri, UriKind.Relative);
            }
        }

        private class ProxyResponse
        {
            public Uri Uri { get; set; }
            public bool HandlesRanges { get; set; }
            public bool DirtyStream { get; set; }

            public Stream Instream { get; set; }
            public Stream Outstream { get; set; }

            public HttpStatusCode StatusCode { get; set; }
            public bool SendChunked { get; set; }
            public string ContentType { get; set; }
            public string ContentRange { get; set; }
            public string RangeRequest { get; set; }
            public long ContentLength { get; set; }

            public AudioStream AudioStream { get; set; }
            public bool NeedsUnload { get; set; }

            public override string ToString()
            {
                var sb = new StringBuilder();
                if (AudioStream != null) {
                    sb.AppendFormat("stream={0} ", AudioStream);
                }
                if (!String.IsNullOrEmpty(RangeRequest)) {
                    sb.AppendFormat("range={0} ", RangeRequest);
                }
                sb.AppendFormat("uri={0}", Uri);
                return sb.ToString();
            }
        }

        /// <summary>
        /// Keeps one accept pending at a time. The next accept begins once the last one completes,
        /// and OnGetContext handles each request. Setting the event first releases Start.
        /// </summary>
        private void ListenThread (object state)
        {
            ((ManualResetEvent)state).Set ();

            try {
                while (true) {
                    IAsyncResult async_result;
                    lock (monitor) {
                        if (!http_listener.IsListening) {
                            return;
                        }
                        async_result = http_listener.BeginGetContext (OnGetContext, null);
                    }
                    if (async_result == null || async_result.AsyncWaitHandle == null) {
                        Log.Error (TAG, "IAsyncResult or IAsyncResult.AsyncWaitHandle " +
                                "is null; should not happen");
                        continue;
                    }
                    async_result.AsyncWaitHandle.WaitOne ();
                }
            } catch (Exception e) {
                Log.Error (TAG, e, "Unable to acquire a new HttpListenerContext");
            }

            // The loop only ends through an exception or a stopped listener. After an exception
            // the proxy is stopped, so its registrations are dropped.
            lock (monitor) {
                if (http_listener.IsListening) {
                    Stop ();
                }
            }
        }

        /// <summary>
        /// Every path, including the 404 and error answers, closes the response in finally. A
        /// stream loaded for this request alone is unloaded there too.
        /// </summary>
        private void OnGetContext (IAsyncResult result)
        {
            HttpListenerContext context;
            try {
                context = http_listener.EndGetContext (result);
            } catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) {
                // Stopped while the request was pending
                return;
            }
            var request_uri = context.Request.Url;

            var user_agent = context.Request.UserAgent ?? "";

            ProxyResponse proxyResponse = null;

            try {
                proxyResponse = GetResponseForRequest (context);
                if (proxyResponse == null) {
                    var status = HttpStatusCode.NotFound;
                    context.Response.StatusCode = (int)status;
                    return;
                } else if (proxyResponse.DirtyStream && WaitForReadyStream (proxyResponse.AudioStream)) {
                    UpdateDirtyStreamResponse (proxyResponse);
                    if (proxyResponse.AudioStream.IsOfflineStreamable &&
                            proxyResponse.ContentLength < 0) {
                        // If the fixup before didn't work because the server responded
                        // in some unexpected way (maybe by not providing a Content-Length
                        // or responding with 200 OK on a Range request we don't provide),
                        // abort now, because there's no sane way of streaming without
                        // the length specified.
                        var status = HttpStatusCode.RequestedRangeNotSatisfiable;
                        Log.Warning(TAG, "Responding {0} for {1}", status, proxyResponse);
                        context.Response.StatusCode = (int)status;
                        return;
                    }
                }

                if (proxyResponse.AudioStream != null && proxyResponse.AudioStream.IsDisposed) {
                    var status = HttpStatusCode.InternalServerError;
                    Log.Warning(TAG, "Responding {0} for {1}", status, proxyResponse);
                    context.Response.StatusCode = (int)status;
                    return;
                }

                if (DeviceHelper.UserAgentRequiresOctetContentType(user_agent)) {
                    // This is taken from Google's PlayerService.java
                    // This is work-around for Jelly Bean which is more strict in recognizing
                    // what content it streams by default
                    proxyResponse.ContentType = "application/octet-stream";
                }

                // Stores the first non-empty user agent seen in the background process. Once the
                // setting exists, no further broadcast is sent.
                if (Session.IsInBackgroundProcess && !String.IsNullOrEmpty (user_agent)) {
                    string background_useragent = null;
                    if (!Session.Settings.TryGetValue ("background.useragent", out background_useragent)) {
                        var intent = new Android.Content.Intent (AndroidSession.ActionSaveSetting);
                        intent.PutExtra ("settingName", "background.useragent");
                        intent.PutExtra ("settingValue", user_agent);
                        Application.Instance.SendBroadcast (intent);
                    }
                }

                // Common for HTTP or ICY
                context.Response.StatusCode = (int)proxyResponse.StatusCode;
                context.Response.ContentType = proxyResponse.ContentType;
                context.Response.Headers[HttpResponseHeader.Date] = DateTime.UtcNow.ToString ("r");
                // Each request gets its own connection, closed once the body has been sent.
                context.Response.Headers[HttpResponseHeader.Connection] = "close";

                if (!proxyResponse.HandlesRanges) {
                    context.Response.Headers [HttpResponseHeader.AcceptRanges] = "none";
                } else if (!String.IsNullOrEmpty (proxyResponse.ContentRange)) {
                    context.Response.Headers [HttpResponseHeader.ContentRange] = proxyResponse.ContentRange;
                }

                // Chunked responses carry no Content-Length, so the byte count is only sent when
                // chunking is off.
                if (proxyResponse.SendChunked) {
                    context.Response.SendChunked = true;
                } else {
                    context.Response.ContentLength64 = proxyResponse.ContentLength;
                }

                if (!DeviceHelper.DeviceCanSeek) {
                    var metadata_header = context.Request.Headers["Icy-MetaData"] ?? context.Request.Headers["icy-metadata"];
                    if (metadata_header == "1") {
                        context.Response.Headers["icy-metaint"] = (proxyResponse.ContentLength + 10).ToString ();
                    }
                }

                ProxyStream (proxyResponse);

                return;

            } catch (Exception e) {
                Log.Error (TAG, e, "Exception thrown in OnGetContext handling for {0}",
                    request_uri);
            } finally {
                context.Response.Close ();
                if (proxyResponse != null && proxyResponse.NeedsUnload &&
                        proxyResponse.AudioStream != null && !proxyResponse.AudioStream.IsDisposed) {
                    StreamManager.Unload (proxyResponse.AudioStream);
                }
            }
        }

        /// <summary>
        /// Returns null, answered as 404, for an unknown URL or for a ranged request on a stream
        /// that does not handle ranges.
        /// </summary>
        private ProxyResponse GetResponseForRequest (HttpListenerContext context)
        {
            ProxyResource resource;
            ProxyResponse response;
            lock (monitor) {
                var uri = context.Request.Url;
                if (!FindStream (uri, out resource)) {
                    return null;
                }

                var range = context.Request.Headers[HttpRequestHeader.Range.ToString ()];

                // A range starting at byte 0 asks for the whole stream, so it is answered like no
                // range, with 200.
                if (String.IsNullOrEmpty (range) || range == "0-" || range == "bytes=0-") {
                    range = null;
                }

                // If we have a StreamManager set, we might be handling an AudioStream.
                // If that's the case, we should handle:
                //   - Non-ranged HTTP/ICY: acknowledge 200 OK (RhapStreamDataSource ezx/netfront compat)
                //   - Ranged HTTP (usual): handle natively
                //   - Ranged ICY: it's bullshit, deregister stream; StreamManager will create a new one
                var handles_ranges = (StreamManager != null && resource.AudioStream != null && !resource.AutomaticallyDeregister);
                if (!handles_ranges && range != null) {
                    return null;
                }
                
                response = new ProxyResponse {
                    Uri = uri,
                    ContentType = "audio/mpeg",
                    SendChunked = SendChunked,
                    StatusCode = (range == null) ? HttpStatusCode.OK : HttpStatusCode.PartialContent,
                    DirtyStream = (range != null || resource.DirtyStream),
                    NeedsUnload = false,

                    RangeRequest = range,
                    HandlesRanges = handles_ranges,
                    ContentRange = null,
                    ContentLength = resource.Length,

                    AudioStream = resource.AudioStream,
                    Instream = resource.Stream,
                    Outstream = context.Response.OutputStream
                };

                // Streams that do not handle ranges are served once: the URL is removed on its
                // first request, so a second request gets 404.
                if (!response.HandlesRanges) {
                    DeregisterStream (response.Uri);
                }
            }

            // A disposed stream is returned as is, and OnGetContext answers it with 500.
            if (resource.AudioStream != null && resource.AudioStream.IsDisposed) {
                return response;
            }

            // The first request reuses the registered stream and marks it dirty. Each later
            // request loads a new stream for its range and unloads it when done. Only
            // range-handling resources are requested twice, so StreamManager and AudioStream are
            // set here.
            if (resource.DirtyStream) {
                var new_stream = StreamManager.Load (response.AudioStream.PlaybackKey,
                    response.AudioStream.IsHighQuality, response.AudioStream.IsManualPlay,
                    response.RangeRequest);
                response.AudioStream = new_stream;
                response.NeedsUnload = true;
            } else {
                resource.DirtyStream = true;
            }

            return response;
        }

        /// <summary>
        /// Replaces the registered length, range, status and body with those from the stream's own
        /// upstream answer.
        /// </summary>
        private void UpdateDirtyStreamResponse (ProxyResponse response)
        {
            response.ContentLength = response.AudioStream.TotalLength;
            response.ContentRange = response.AudioStream.ContentRange;
            response.StatusCode = response.AudioStream.StatusCode;
            response.Instream = response.AudioStream;
            
            if (response.StatusCode == HttpStatusCode.OK &&
                response.RangeRequest != null) {
                // If for whatever reason, the HTTP server didn't respond
                // with a 206, then we wipe the range request from the response,
                // so that the ProxyStream method knows that it has to verify
                // the correct number of bytes returned
                response.RangeRequest = null;
            }
        }

        /// <summary>
        /// Copies until ContentLength bytes are written and returns the count, so a negative
        /// ContentLength copies nothing. For an AudioStream, an empty read waits for more data. Two
        /// empty reads in a row on a fully loaded stream end the copy, and so does a disposed
        /// stream.
        /// </summary>
        private long ProxyStream (ProxyResponse response)
        {
            var instream = response.Instream;
            var outstream = response.Outstream;

            var buffer = new byte[4096];
            var length = 0;
            long total = 0;
            
            var check_tripped = false;

            while (total < response.ContentLength) {
                if ((length = instream.Read (buffer, 0, buffer.Length)) > 0) {
                    check_tripped = false;
                    outstream.Write (buffer, 0, length);
                    total += length;
                } else {
                    // If we've finished all data for this stream, or it's disposed,
                    // but we still thought there was more, check to see what's
                    // going on. If disposed, log a warning that the download was halted.
                    // If fully loaded, we have a serious bug somewhere in here
                    if (response.AudioStream != null &&
                            ((check_tripped && response.AudioStream.IsFullyLoaded)
                            || response.AudioStream.IsDisposed)) {
                        var remainder = (response.ContentLength - total);
                        // For at least the Kindle Fire and perhaps other devices,
                        // we run into an issue where the track is <= 16 bytes off
                        // being fully downloaded, even though there's nothing left
                        // to download -- that is to say, the total contentlength
                        // is off by approximately one sound frame. To work around this,
                        // we commit the last bytes whenever they're within the range
                        // of HttpListener's internal buffer size.
                        if (response.AudioStream.IsOfflineStreamable && remainder <= 16) {
                            outstream.Write (buffer, 0, (int)remainder);
                            total = response.ContentLength;
                            break;
                        }

                        Log.Warning (TAG, "Terminating stream {0} with {1} bytes remaining",
                            response, remainder);
                        break;
                    }

                    check_tripped = true;
                    if (response.AudioStream != null) {
                        WaitForStreamProgress (response.AudioStream);
                    } else {
                        // A plain stream that reads nothing has ended
                        break;
                    }
                }
            }

            return total;
        }

        /// <summary>
        /// The handlers are attached before IsReady is read, so readiness or an error raised in
        /// between still sets the event. The wait has no timeout. The result is true after an error
        /// too, unless the stream was disposed.
        /// </summary>
        private bool WaitForReadyStream (AudioStream stream)
        {
             if (stream == null || stream.IsDisposed) {
                 return false;
             }

             // Here we wait for our neighbor RhapStreamDataSource to be done with getting ready
             ManualResetEvent wait = new ManualResetEvent (false);
             Action<AudioStream> ready_handler = s => wait.Set ();
             Action<AudioStream, TrackPlaybackInfoError, Exception> error_handler = (s, err, ex) => wait.Set ();

             stream.Ready += ready_handler;
             stream.Error += error_handler;

             if (!stream.IsReady && !stream.IsDisposed) {
                     wait.WaitOne ();
             }

             stream.Ready -= ready_handler;
             stream.Error -= error_handler;

             return !stream.IsDisposed;
        }

        /// <summary>
        /// BytesBuffered is read before the handlers are attached and compared after, so progress
        /// made in between skips the wait instead of being missed.
        /// </summary>
        private bool WaitForStreamProgress (AudioStream stream)
        {
            if (stream == null || stream.IsDisposed) {
                return false;
            }
            
            ManualResetEvent wait = new ManualResetEvent (false);
            long bytesBuffered = stream.BytesBuffered;

            Action<AudioStream> progress_handler = s => wait.Set ();
            Action<AudioStream, TrackPlaybackInfoError, Exception> error_handler = (s, err, ex) => wait.Set ();

            stream.FullyLoaded += progress_handler;
            stream.DownloadProgress += progress_handler;
            stream.Error += error_handler;

            if (!stream.IsFullyLoaded && stream.BytesBuffered == bytesBuffered) {
                wait.WaitOne ();
            } else if (stream.IsFullyLoaded) {
                // If the stream is already fully loaded, we sleep for 50ms;
                // this will be extremely the case on very short tracks, where
                // it's likely that the http server will have read the entire
                // stream, and then requested the next byte immediately. Without
                // this sleep, there can be a large bottleneck as the HTTP
                // server buzzes on this track repeatedly forever, and it doesn't
                // become marked as downloaded until this loop is finished,
                // so we never "finish" until the FullyLoaded event is
                // fired, which is after this method returns...
                Thread.Sleep (50);
            }

            stream.FullyLoaded -= progress_handler;
            stream.DownloadProgress -= progress_handler;
            stream.Error -= error_handler;

            return !stream.IsDisposed;
        }
    }
}
