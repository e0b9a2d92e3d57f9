using Android.App;
using Android.Content;
using Android.OS;
using Hyena.Json;
using Selbevio;
using Selbevio.Net;

namespace com.selbevio.android.api.services
{
    // The service other apps bind to: a playback token for an app, and the signed-in user's
    // subscription and name.
    [Service (Exported = true)]
    [IntentFilter (new [] { "com.selbevio.android.api.services.ISelbevioService" })]
    public class SelbevioApiService : Service
    {
        public override IBinder OnBind (Intent intent)
        {
            return new Stub ();
        }

        class Stub : Binder, ISelbevioService
        {
            // Asked on the calling app's thread, so the service is asked synchronously.
            public string GetPlaybackToken (string appKey, string appSecret)
            {
                if (!Session.IsAuthenticated)
                    return null;
                var answer = Session.WebService.Invoke ("getPlaybackToken", SelbevioService.Args ("appKey", appKey, "appSecret", appSecret));
                // Null both when signed out and when the service reports an error, so callers
                // cannot tell the two apart.
                return answer.ErrorCode == null ? (string) ((JsonObject) answer.Result) ["token"] : null;
            }

            public int GetUserSubscriptionType ()
            {
                // -1 means no user is signed in.
                return Session.CurrentUser == null ? -1 : (int) Session.CurrentUser.SubscriptionType;
            }

            public string GetUsername ()
            {
                return Session.CurrentUser == null ? null : Session.CurrentUser.Username;
            }
        }
    }
}
