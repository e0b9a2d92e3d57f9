using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Hyena;

namespace Selbevio.Data.Images
{
    // Fetches images by their URI, once each, and hands them, as the platform's bitmaps, to the
    // callback on the main thread (null when a fetch fails).
    public class ImageStore
    {
        static readonly HttpClient http = new HttpClient ();
        readonly Dictionary<Uri, object> cache = new Dictionary<Uri, object> ();

        public void Get (Uri uri, int width, int height, Action<Uri, object> callback)
        {
            if (uri == null) {
                // With no URI the callback runs at once on the calling thread, not on the main
                // thread.
                callback (null, null);
                return;
            }
            // The fetch holds no thread while it waits for the service.
            Task.Run (async () => {
                object image;
                lock (cache)
                    cache.TryGetValue (uri, out image);
                // Only decoded results are stored. A failed fetch leaves no entry, so a later Get
                // for the same URI tries again.
                if (image == null) {
                    try {
                        var data = await http.GetByteArrayAsync (uri);
                        image = global::Android.Graphics.BitmapFactory.DecodeByteArray (data, 0, data.Length);
                        lock (cache)
                            cache [uri] = image;
                    } catch (Exception e) {
                        Log.Debug ("ImageStore", "Could not fetch {0}: {1}", uri, e.Message);
                    }
                }
                // This runs whether or not the fetch worked; image is null after a failure.
                ThreadAssist.ProxyToMain (() => callback (uri, image));
            });
        }
    }
}
