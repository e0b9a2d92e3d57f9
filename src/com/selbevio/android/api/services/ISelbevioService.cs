/*
 * Android binder interface that returns a playback token for app credentials, an integer
 * subscription type and the username.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Selbevio.Net;
using Selbevio.Net.Secret;

namespace com.selbevio.android.api.services
{
    public interface ISelbevioService : IInterface
    {
        string GetPlaybackToken(string appKey, string appSecret);
		int GetUserSubscriptionType();
		string GetUsername();
    }
}
