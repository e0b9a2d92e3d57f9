using Hyena.Json;

namespace Selbevio.Authentication
{
    // The token the service grants for an email and password (OAuth 2 password grant).
    public class OAuthToken
    {
        public OAuthToken (string accessToken)
        {
            AccessToken = accessToken;
        }

        public string AccessToken { get; private set; }

        public static OAuthToken FromJson (object json)
        {
            // Null unless the JSON is an object whose "access_token" is a string; a number or
            // missing key also gives null.
            var token = json is JsonObject answer && answer.ContainsKey ("access_token") ? answer ["access_token"] as string : null;
            return token == null ? null : new OAuthToken (token);
        }
    }
}
