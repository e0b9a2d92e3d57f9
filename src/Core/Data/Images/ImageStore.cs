using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Hyena;

namespace Selbevio.Data.Images
{
    // Fetches images by their URI, once each, and hands their bytes to the callback on the main
    // thread (null when a fetch fails); a view that cannot show them keeps its placeholder.
    public class ImageStore
    {
        static readonly HttpClient http = new HttpClient ();
        readonly Dictionary<Uri, byte []> cache = new Dictionary<Uri, byte []> ();

        public void Get (Uri uri, int width, int height, Action<Uri, object> callback)
        {
            if (uri == null) {
                callback (null, null);
                return;
            }
            Task.Run (() => {
                byte [] data;
                lock (cache)
                    cache.TryGetValue (uri, out data);
                if (data == null) {
                    try {
                        data = http.GetByteArrayAsync (uri).GetAwaiter ().GetResult ();
                        lock (cache)
                            cache [uri] = data;
                    } catch (Exception e) {
                        Log.Debug ("ImageStore", "Could not fetch {0}: {1}", uri, e.Message);
                    }
                }
                ThreadAssist.ProxyToMain (() => callback (uri, data));
            });
        }
    }
}
