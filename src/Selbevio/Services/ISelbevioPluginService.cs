/*
 * Operations a service plug-in implements: handling a start command with its id, teardown,
 * foreground-state changes and session status events.
 */
using Android.Content;
using Selbevio.Net;
using Selbevio.Net.Secret;

namespace Selbevio.Services
{
	public interface ISelbevioPluginService
	{
		void HandleCommand(Intent intent, int startId);
		void OnDestroy();
		void OnForegroundStateChanged(bool isForeground);
		void OnSessionStatusChanged(object sender, SessionStatusArgs eventArgs);
	}
}
