// Stand-in for the Selbevio web service: HTTP on 127.0.0.1. It signs users in (OAuth 2 password
// grant), answers each call of the app's client (POST /api/METHOD, JSON) by computing from its
// catalog, and serves each track's audio (a tone as long as the track) and blank images. Billing
// answers unpaid: subscribing, carrier billing, gift cards and trials are refused, every account
// starts unpaid, and an unpaid account may not stream. Only a test's own call sets one paid.
// What it keeps lives in its folder: its catalog with what calls changed (catalog.json, read at start
// in place of data/catalog.json), the tokens it issued and the sign-up codes it mailed (tokens.txt,
// codes.txt), so that they outlast a restart, the mail it sends (mail/, a file a mail) and the logs
// apps submit (logs/, a file a log).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace SelbevioServer
{
    public partial class Server : IDisposable
    {
        const string CLIENT_ID = "YOUR_OAUTH_CLIENT_ID";
        const int SAMPLE_RATE = 8000;

        readonly HttpListener listener = new HttpListener ();
        readonly Catalog catalog;
        readonly object sync = new object ();
        readonly Dictionary<string, User> tokens = new Dictionary<string, User> ();
        readonly string folder;
        internal readonly Dictionary<string, string> Confirmations = new Dictionary<string, string> ();

        internal Catalog CatalogData { get { return catalog; } }

        public Server (int port, string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory (folder);
            catalog = new Catalog (File.Exists (SavedCatalog) ? SavedCatalog : Path.Combine (AppContext.BaseDirectory, "data", "catalog.json"));
            foreach (var line in Lines ("tokens.txt")) {
                var user = catalog.Find (line [1]) as User;
                if (user != null)
                    tokens [line [0]] = user;
            }
            foreach (var line in Lines ("codes.txt"))
                Confirmations [line [0]] = line [1];
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add (BaseUrl);
        }

        string SavedCatalog { get { return Path.Combine (folder, "catalog.json"); } }

        IEnumerable<string []> Lines (string name)
        {
            var path = Path.Combine (folder, name);
            return File.Exists (path) ? File.ReadAllLines (path).Select (l => l.Split (' ')) : new string [0] [];
        }

        // Keeps a pair (a token and its user's key, a code and its email) for the next start.
        internal void Append (string name, string key, string value)
        {
            File.AppendAllText (Path.Combine (folder, name), key + " " + value + "\n");
        }

        public string BaseUrl { get; private set; }

        public void Start ()
        {
            listener.Start ();
            new Thread (() => {
                while (listener.IsListening) {
                    HttpListenerContext context;
                    try {
                        context = listener.GetContext ();
                    } catch (Exception) {
                        return;
                    }
                    // Its own thread, so that a busy thread pool in the same process cannot hold it up.
                    new Thread (() => Handle (context)) { IsBackground = true }.Start ();
                }
            }) { IsBackground = true }.Start ();
        }

        public void Dispose ()
        {
            listener.Close ();
        }

        // What only a test may do: make an account paid, end a
        // user's playback here because they started playing on another device.
        public void SetPaid (string email, bool paid)
        {
            lock (sync)
                catalog.Users.First (u => u.Email == email).Paid = paid;
        }

        public void PlayElsewhere (string email)
        {
            lock (sync)
                catalog.Users.First (u => u.Email == email).PlayingElsewhere = true;
        }

        public void SetLatestVersion (string latest, string required)
        {
            lock (sync) {
                catalog.App ["latestVersion"] = latest;
                catalog.App ["requiredVersion"] = required;
            }
        }

        internal class Failure : Exception
        {
            public readonly int Status;
            public readonly string Code;

            public Failure (int status, string code, string message) : base (message)
            {
                Status = status;
                Code = code;
            }
        }

        void Handle (HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            try {
                if (path == "/oauth2/token")
                    Token (context);
                else if (path.StartsWith ("/api/"))
                    Api (context, path.Substring (5));
                else if (path.StartsWith ("/audio/"))
                    Audio (context, path.Substring (7));
                else if (path.StartsWith ("/image/"))
                    Send (context, 200, "image/png", Convert.FromBase64String (
                        "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8z8BQDwAEhQGAhKmMIQAAAABJRU5ErkJggg=="));
                else
                    Send (context, 404, "text/plain", Encoding.UTF8.GetBytes ("Not found"));
            } catch (Failure f) {
                Reply (context, f.Status, new JsonObject { ["error"] = new JsonObject { ["code"] = f.Code, ["message"] = f.Message } });
            } catch (Exception e) {
                Reply (context, 500, new JsonObject { ["error"] = new JsonObject { ["code"] = "server_error", ["message"] = e.Message } });
            }
        }

        static void Send (HttpListenerContext context, int status, string type, byte [] body)
        {
            try {
                context.Response.StatusCode = status;
                context.Response.ContentType = type;
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write (body, 0, body.Length);
                context.Response.Close ();
            } catch (Exception) {
                // The client went away, the server is stopping, or the response was already sent.
            }
        }

        static void Reply (HttpListenerContext context, int status, JsonNode json)
        {
            Send (context, status, "application/json", Encoding.UTF8.GetBytes (json.ToJsonString ()));
        }

        void Token (HttpListenerContext context)
        {
            var form = new StreamReader (context.Request.InputStream).ReadToEnd ().Split ('&')
                .Select (p => p.Split (new [] { '=' }, 2)).ToDictionary (p => WebUtility.UrlDecode (p [0]), p => p.Length > 1 ? WebUtility.UrlDecode (p [1]) : "");
            string value;
            if (!form.TryGetValue ("client_id", out value) || value != CLIENT_ID || !form.ContainsKey ("client_secret")) {
                Reply (context, 401, new JsonObject { ["error"] = "invalid_client" });
                return;
            }
            lock (sync) {
                var user = catalog.Users.FirstOrDefault (u => u.HasEmail (form.GetValueOrDefault ("username")) && u.Password == form.GetValueOrDefault ("password"));
                if (form.GetValueOrDefault ("grant_type") != "password" || user == null) {
                    Reply (context, 400, new JsonObject { ["error"] = "invalid_grant", ["error_description"] = "The email or password is incorrect." });
                    return;
                }
                Reply (context, 200, new JsonObject { ["access_token"] = NewToken (user), ["token_type"] = "bearer" });
            }
        }

        internal string NewToken (User user)
        {
            var token = NewCode ();
            tokens [token] = user;
            Append ("tokens.txt", token, user.Key);
            return token;
        }

        internal static string NewCode ()
        {
            return Convert.ToHexString (RandomNumberGenerator.GetBytes (20)).ToLowerInvariant ();
        }

        // Keeps a file in one of its folders (mail/, logs/), named by the time and what it is about.
        internal void Keep (string kind, string about, string text)
        {
            var path = Path.Combine (folder, kind);
            Directory.CreateDirectory (path);
            File.WriteAllText (Path.Combine (path, DateTime.UtcNow.ToString ("yyyyMMdd-HHmmss-fff") + "-" + about + ".txt"), text);
        }

        void Api (HttpListenerContext context, string method)
        {
            var body = new StreamReader (context.Request.InputStream).ReadToEnd ();
            var args = String.IsNullOrEmpty (body) ? new JsonObject () : JsonNode.Parse (body).AsObject ();
            var auth = context.Request.Headers ["Authorization"];
            JsonNode result;
            lock (sync) {
                User user = null;
                if (auth != null && auth.StartsWith ("Bearer "))
                    tokens.TryGetValue (auth.Substring (7), out user);
                var calls = new Calls (this, user, args);
                if (user == null && !Calls.Public.Contains (method))
                    throw new Failure (401, auth == null ? "not_authenticated" : "invalid_token", "Please sign in again.");
                var call = typeof (Calls).GetMethod (method);
                if (call == null)
                    throw new Failure (404, "no_such_method", "No method " + method);
                try {
                    result = (JsonNode) call.Invoke (calls, null);
                } catch (System.Reflection.TargetInvocationException e) {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
                    throw;
                }
                if (Calls.Changes.Contains (method))
                    catalog.Save (SavedCatalog);
            }
            Reply (context, 200, new JsonObject { ["result"] = result });
        }

        // A track's audio: a WAV tone as long as the track, from a byte range when asked.
        void Audio (HttpListenerContext context, string key)
        {
            Item track;
            lock (sync)
                track = catalog.Find (key);
            if (track == null) {
                Send (context, 404, "text/plain", new byte [0]);
                return;
            }
            var wav = Tone ((int) track.Data ["duration"]);
            var range = context.Request.Headers ["Range"];
            int start = 0;
            if (range != null && range.StartsWith ("bytes="))
                Int32.TryParse (range.Substring (6).Split ('-') [0], out start);
            if (start > 0) {
                context.Response.Headers ["Content-Range"] = "bytes " + start + "-" + (wav.Length - 1) + "/" + wav.Length;
                Send (context, 206, "audio/wav", wav.Skip (start).ToArray ());
            } else {
                Send (context, 200, "audio/wav", wav);
            }
        }

        public static byte [] Tone (int seconds)
        {
            int samples = seconds * SAMPLE_RATE;
            var wav = new MemoryStream ();
            var writer = new BinaryWriter (wav);
            writer.Write (Encoding.ASCII.GetBytes ("RIFF"));
            writer.Write (36 + samples);
            writer.Write (Encoding.ASCII.GetBytes ("WAVEfmt "));
            writer.Write (16);
            writer.Write ((short) 1);
            writer.Write ((short) 1);
            writer.Write (SAMPLE_RATE);
            writer.Write (SAMPLE_RATE);
            writer.Write ((short) 1);
            writer.Write ((short) 8);
            writer.Write (Encoding.ASCII.GetBytes ("data"));
            writer.Write (samples);
            for (int i = 0; i < samples; i++)
                writer.Write ((byte) (128 + 64 * Math.Sin (2 * Math.PI * 440 * i / SAMPLE_RATE)));
            return wav.ToArray ();
        }
    }
}
