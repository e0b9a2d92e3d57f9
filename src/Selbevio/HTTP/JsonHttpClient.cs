/*
 * Sends a POST synchronously through one shared HttpClient with a 30-second timeout, and returns
 * the status code together with the parsed JSON body.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Hyena.Json;

namespace Selbevio.HTTP
{
    // Posts JSON (or a form) to a URL and reads the JSON it answers with.
    public static class JsonHttpClient
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds (30) };

        // The answer's status and its JSON; throws HttpRequestException when the server cannot be reached.
        public static Tuple<int, object> Post (Uri uri, HttpContent content, IDictionary<string, string> headers)
        {
            using (var request = new HttpRequestMessage (HttpMethod.Post, uri) { Content = content }) {
                // Headers with null values are skipped, and TryAddWithoutValidation returns false
                // instead of throwing for a name it can't add as a request header.
                foreach (var header in headers)
                    if (header.Value != null)
                        request.Headers.TryAddWithoutValidation (header.Key, header.Value);
                // Blocks the calling thread until the answer arrives; a timeout ends in an
                // exception thrown from here.
                using (var response = http.SendAsync (request).GetAwaiter ().GetResult ()) {
                    var body = response.Content.ReadAsStringAsync ().GetAwaiter ().GetResult ();
                    object json = null;
                    // An empty body leaves the JSON null, so the caller gets the status code
                    // alone.
                    if (!String.IsNullOrEmpty (body)) {
                        try {
                            json = new Deserializer (body).Deserialize ();
                        } catch (System.Text.Json.JsonException) {
                        }
                    }
                    // Non-success statuses are returned as numbers, not thrown.
                    return Tuple.Create ((int) response.StatusCode, json);
                }
            }
        }

        public static HttpContent Json (JsonObject body)
        {
            // Serialises with JsonObject.ToString and sends it as UTF-8 with the application/json
            // media type.
            return new StringContent (body.ToString (), Encoding.UTF8, "application/json");
        }
    }
}
