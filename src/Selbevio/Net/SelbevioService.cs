/*
 * Posts each call's arguments synchronously through JsonHttpClient in Invoke, with headers built
 * from the current token. A 200 answer carrying "result" is a success. Anything else becomes an
 * error code taken from the answer's error object or from the HTTP status, and network failures
 * become "network". Call runs Invoke on the thread pool, converts the result and delivers it on
 * the main thread. Authenticate obtains the OAuth token that every later call's Authorization
 * header reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Hyena;
using Hyena.Json;
using Selbevio.Authentication;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.HTTP;

namespace Selbevio.Net
{
    // The client of the Selbevio web service: each call posts its arguments as JSON to
    // {service}/api/{method} and its answer comes back on the main thread.
    public class SelbevioService
    {
        const string TAG = "SelbevioService";

        // The service's address is a setting of the machine: SELBEVIO_SERVICE_URL, and for the
        // development server SELBEVIO_DEV_SERVICE_URL (the production one when unset).
        public static Uri ServiceUri (bool devServer)
        {
            // The development address is read only when asked for, and falls back to the
            // production variable when unset.
            var url = devServer ? Environment.GetEnvironmentVariable ("SELBEVIO_DEV_SERVICE_URL") : null;
            url = url ?? Environment.GetEnvironmentVariable ("SELBEVIO_SERVICE_URL");
            return String.IsNullOrEmpty (url) ? null : new Uri (url.TrimEnd ('/') + "/");
        }

        public string UserAgent { get; set; }
        public string AcceptLanguage { get; set; }
        internal OAuthToken Token { get; set; }

        Dictionary<string, string> Headers {
            get {
                // Rebuilt on each read, so a call always sends the token current at that moment.
                return new Dictionary<string, string> {
                    { "User-Agent", UserAgent }, { "Accept-Language", AcceptLanguage },
                    { "Authorization", Token == null ? null : "Bearer " + Token.AccessToken }
                };
            }
        }

        // A call made now, on this thread: what the service answered, or its error.
        public SelbevioResult<object> Invoke (string method, JsonObject args)
        {
            var service = ServiceUri (Session.UseDevServer);
            // With no address set, no request is made, and the result is reported as a network
            // error.
            if (service == null)
                return new SelbevioResult<object> ("network", "No service address is set");
            try {
                var answer = JsonHttpClient.Post (new Uri (service, "api/" + method), JsonHttpClient.Json (args ?? new JsonObject ()), Headers);
                var json = answer.Item2 as JsonObject;
                if (answer.Item1 == 200 && json != null && json.ContainsKey ("result"))
                    return new SelbevioResult<object> (json ["result"]);
                var error = json == null ? null : json.Get<JsonObject> ("error");
                // A status with no error object gives a code such as "http_500".
                var code = error == null ? "http_" + answer.Item1 : error.Get<string> ("code");
                // Errors are reported before the result is returned, so a withdrawn token ends the
                // session even when the caller ignores the error.
                OnError (code);
                return new SelbevioResult<object> (code, error == null ? null : error.Get<string> ("message"));
            } catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException) {
                Log.Warning (TAG, "Call {0} failed: {1}", method, e.Message);
                return new SelbevioResult<object> ("network", e.Message);
            }
        }

        // The service has withdrawn the session's token. The player process reports such errors
        // to the front end instead, which ends the session.
        static void OnError (string code)
        {
            // Nothing happens without a session or in the background process.
            if (Session.Implementation == null || Session.IsInBackgroundProcess)
                return;
            // Runs the deauthentication on the main thread; only these two codes end the session.
            if (code == "invalid_token")
                ThreadAssist.ProxyToMain (() => Session.Deauthenticate (DeauthenticationReason.BadToken, true));
            else if (code == "playing_elsewhere")
                ThreadAssist.ProxyToMain (() => Session.Deauthenticate (DeauthenticationReason.PlayingElsewhere, false));
        }

        public void Call<T> (string method, JsonObject args, Func<object, T> convert, SelbevioResultCallback<T> callback)
        {
            // Invoke blocks, so it runs on the thread pool, and only the callback returns to the
            // main thread.
            Task.Run (() => {
                var answer = Invoke (method, args);
                SelbevioResult<T> result;
                try {
                    // A throwing convert, such as a failed cast of the answer, becomes an
                    // "invalid_answer" result instead of escaping the task.
                    result = answer.ErrorCode != null ? new SelbevioResult<T> (answer.ErrorCode, answer.ErrorMessage)
                        : new SelbevioResult<T> (convert (answer.Result));
                } catch (Exception e) {
                    Log.Error (TAG, e, "Bad answer to {0}", method);
                    result = new SelbevioResult<T> ("invalid_answer", e.Message);
                }
                // A null callback makes the call fire-and-forget.
                if (callback != null)
                    ThreadAssist.ProxyToMain (() => callback (result));
            });
        }

        public static JsonObject Args (params object [] pairs)
        {
            var args = new JsonObject ();
            // Takes alternating name and value arguments, so the count must be even and each name
            // a string. A null value drops its pair, so Args("user", key, "x", null) gives only
            // {"user": key as text}.
            for (int i = 0; i < pairs.Length; i += 2)
                if (pairs [i + 1] != null)
                    args [(string) pairs [i]] = pairs [i + 1] is ObjectKey ? pairs [i + 1].ToString () : pairs [i + 1];
            return args;
        }

        // A page of a list: {"items": [...], "total": N}; own, its items are copies that keep what only
        // this answer says of them (a collection's counts).
        public void GetList<T> (string method, JsonObject args, int start, int count, SelbevioResultCallback<ListModel<T>> callback, bool own = false) where T : ObjectModel
        {
            // Writes into the caller's args object, which must not be null.
            args ["start"] = start;
            args ["count"] = count;
            Call (method, args, json => ToList<T> (json, own), callback);
        }

        public static ListModel<T> ToList<T> (object json, bool own = false) where T : ObjectModel
        {
            var page = (JsonObject) json;
            // Entries the factory cannot build are dropped. When own is set, each item is a copy
            // made from its own JSON.
            var list = new ListModel<T> (page.Get<JsonArray> ("items").Select (o => {
                var model = ModelFactory.FromJson<T> (o);
                return own && model != null ? ModelFactory.Copy<T> ((JsonObject) o) : model;
            }).Where (o => o != null));
            // The total count of the whole list, not the length of this page.
            list.TotalCount = page.Get<long> ("total");
            return list;
        }

        // Signs in with the OAuth 2 password grant, then reads the user.
        public void Authenticate (string email, string password, string clientId, string clientSecret, SelbevioResultCallback<User> callback)
        {
            Task.Run (() => {
                SelbevioResult<User> result;
                var service = ServiceUri (Session.UseDevServer);
                try {
                    var form = new FormUrlEncodedContent (new Dictionary<string, string> {
                        { "grant_type", "password" }, { "username", email }, { "password", password },
                        { "client_id", clientId }, { "client_secret", clientSecret }
                    });
                    // With no service address, answer stays null and the result becomes "network".
                    var answer = service == null ? null : JsonHttpClient.Post (new Uri (service, "oauth2/token"), form, Headers);
                    var token = answer == null ? null : OAuthToken.FromJson (answer.Item2);
                    if (token == null) {
                        var json = answer == null ? null : answer.Item2 as JsonObject;
                        // Error codes are tried in order: network, then http_ plus the status when
                        // the body is not an object, then the body's "error" value, then
                        // invalid_grant.
                        result = new SelbevioResult<User> (answer == null ? "network" : json == null ? "http_" + answer.Item1 : json.Get ("error", "invalid_grant"), json == null ? null : json.Get<string> ("error_description"));
                    } else {
                        // The token is stored before currentUser, so that call is authorized. It
                        // stays set even if currentUser fails.
                        Token = token;
                        var user = Invoke ("currentUser", null);
                        result = user.ErrorCode != null ? new SelbevioResult<User> (user.ErrorCode, user.ErrorMessage)
                            : new SelbevioResult<User> (ModelFactory.FromJson<User> (user.Result));
                    }
                } catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException) {
                    result = new SelbevioResult<User> ("network", e.Message);
                }
                // Unlike Call, this invokes the callback without a null check, so a callback is
                // required.
                ThreadAssist.ProxyToMain (() => callback (result));
            });
        }

        public void GetObjectFromUrl (SelbevioResultCallback<ObjectModel> callback, string url)
        {
            Call ("getObjectFromUrl", Args ("url", url), o => ModelFactory.FromJson ((JsonObject) o), callback);
        }

        public void ChangeCollection (SelbevioResultCallback<JsonObject> callback, ObjectKey user, ObjectKey key, bool add)
        {
            Call (add ? "addToCollection" : "removeFromCollection", Args ("user", user, "key", key), o => (JsonObject) o, callback);
        }

        // Asked by the search box's content provider, on its own thread.
        public ListModel<ObjectModel> SearchSuggestions (string query)
        {
            var answer = Invoke ("searchSuggestions", Args ("query", query));
            // Blocks on the calling thread and gives null on any error.
            return answer.ErrorCode != null ? null : ToList<ObjectModel> (answer.Result);
        }

        public void GetSubscriptionUrl (SelbevioResultCallback<Uri> callback)
        {
            Call ("getSubscriptionUrl", null, o => new Uri ((string) o), callback);
        }

        public void SetCarrierSubscription (SelbevioResultCallback<JsonObject> callback, MobileCarrier.Subscription.SubscriptionOperation operation, IDictionary<string, object> payload)
        {
            var args = Args ("operation", operation.ToString ());
            // Payload values are sent as strings. A payload key named "operation" replaces the
            // operation set above.
            foreach (var pair in payload)
                args [pair.Key] = pair.Value == null ? null : pair.Value is string ? pair.Value : pair.Value.ToString ();
            Call ("setCarrierSubscription", args, o => (JsonObject) o, callback);
        }
    }
}
