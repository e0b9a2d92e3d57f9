/*
 * Wraps Android's MediaPlayer so that it handles its own six playback callbacks, keeps State
 * updated as calls and callbacks occur, and passes each callback on to one Listener. SetDataSource
 * registers the stream with the shared AudioStreamHttpProxy and hands the player the proxy's URI
 * instead of the stream itself. Reset and Release deregister that URI. Callers set the data source
 * and then call Prepare or PrepareAsync; the asynchronous path reaches Prepared only through the
 * OnPrepared callback.
 */
using Android.Media;
using Selbevio.Net;
using Selbevio.Net.Secret;
using System;

namespace Selbevio.Player
{
	class SelbevioMediaPlayer : MediaPlayer,
		MediaPlayer.IOnCompletionListener, MediaPlayer.IOnPreparedListener,
		MediaPlayer.IOnSeekCompleteListener, MediaPlayer.IOnBufferingUpdateListener,
		MediaPlayer.IOnInfoListener, MediaPlayer.IOnErrorListener
	{
		/// <summary>
		/// Each callback reads this into a local before the null check, so a change made between
		/// the check and the call cannot lead to a call on null.
		/// </summary>
		public ISelbevioMediaPlayerListener Listener { get; set; }
		public AudioStream Stream { get; private set; }
		/// <summary>
		/// Starts as Reset, the enum's zero value, so a new player reports IsReset before any call
		/// is made.
		/// </summary>
		public MediaPlayerState State { get; private set; }
		public bool IsPreparing { get { return State == MediaPlayerState.Preparing; } }
		public bool IsPrepared { get { return State == MediaPlayerState.Prepared; } }
		public bool IsResetting { get { return State == MediaPlayerState.Resetting; } }
		public bool IsReset { get { return State == MediaPlayerState.Reset; } }
		public bool IsCompleted { get { return State == MediaPlayerState.Completed; } }

		private Uri proxy_uri;

		public SelbevioMediaPlayer()
			: base()
		{
			// The base prefix is required here: the overrides at the end of the class throw, so
			// calling them would fail.
			base.SetOnCompletionListener(this);
			base.SetOnPreparedListener(this);
			base.SetOnSeekCompleteListener(this);
			base.SetOnBufferingUpdateListener(this);
			base.SetOnInfoListener(this);
			base.SetOnErrorListener(this);
		}

		public void SetDataSource(AudioStream stream)
		{
			this.Stream = stream;

			// The returned URI is kept so that Reset and Release can deregister this same
			// registration.
			proxy_uri = AudioStreamHttpProxy.Instance.RegisterStream(stream, false);

			this.SetAudioStreamType(global::Android.Media.Stream.Music);

			// This calls the inherited string overload with the proxy address.
			SetDataSource(proxy_uri.AbsoluteUri);
		}

		public override void PrepareAsync()
		{
			// State moves on from Preparing only when OnPrepared or OnError fires.
			State = MediaPlayerState.Preparing;

			base.PrepareAsync();
		}

		public override void Prepare()
		{
			State = MediaPlayerState.Preparing;

			// Blocks until preparation is done; if it throws, State stays Preparing.
			base.Prepare();

			State = MediaPlayerState.Prepared;
		}

		public override void Reset()
		{
			// IsResetting reads true while base.Reset runs.
			State = MediaPlayerState.Resetting;

			base.Reset();

			// The field is copied to a local so the value that is checked is the one that gets
			// deregistered.
			var proxyUri = proxy_uri;
			if (proxyUri != null) {
				AudioStreamHttpProxy.Instance.DeregisterStream(proxyUri);
			}

			// With both fields cleared, a later Reset or Release skips deregistration.
			Stream = null;
			proxy_uri = null;

			State = MediaPlayerState.Reset;
		}

		public override void Release()
		{
			// The proxy URI is deregistered before the native player is released.
			var proxyUri = proxy_uri;
			if (proxyUri != null)
			{
				AudioStreamHttpProxy.Instance.DeregisterStream(proxyUri);
			}

			base.Release();
		}

		#region MediaPlayer.IOnCompletionListener
		void MediaPlayer.IOnCompletionListener.OnCompletion(MediaPlayer player)
		{
			// State is set before the listener runs, so the listener sees IsCompleted as true.
			State = MediaPlayerState.Completed;

			var listener = Listener;
			if (listener != null) {
				listener.OnCompletion(player as SelbevioMediaPlayer);
			}
		}
		#endregion

		#region MediaPlayer.IOnPreparedListener
		void MediaPlayer.IOnPreparedListener.OnPrepared(MediaPlayer player)
		{
			State = MediaPlayerState.Prepared;

			var listener = Listener;
			if (listener != null) {
				listener.OnPrepared(player as SelbevioMediaPlayer);
			}
		}
		#endregion

		#region MediaPlayer.IOnSeekCompleteListener
		void MediaPlayer.IOnSeekCompleteListener.OnSeekComplete(MediaPlayer player)
		{
			var listener = Listener;
			if (listener != null) {
				listener.OnSeekComplete(player as SelbevioMediaPlayer);
			}
		}
		#endregion

		#region MediaPlayer.IOnBufferingUpdateListener
		void MediaPlayer.IOnBufferingUpdateListener.OnBufferingUpdate(MediaPlayer player, int percent)
		{
			var listener = Listener;
			if (listener != null) {
				listener.OnBufferingUpdate(player as SelbevioMediaPlayer, percent);
			}
		}
		#endregion

		#region MediaPlayer.IOnInfoListener
		/// <summary>
		/// When no Listener is set, returning false tells Android the info event was not handled.
		/// </summary>
		bool MediaPlayer.IOnInfoListener.OnInfo(MediaPlayer player, MediaInfo what, int extra)
		{
			var listener = Listener;
			if (listener != null) {
				return listener.OnInfo(player as SelbevioMediaPlayer, what, extra);
			}

			return false;
		}
		#endregion

		#region MediaPlayer.IOnErrorListener
		/// <summary>
		/// State becomes Error before the listener runs. If this returns false, which includes the
		/// case where no Listener is set, Android then calls OnCompletion, and that callback moves
		/// State from Error to Completed.
		/// </summary>
		bool MediaPlayer.IOnErrorListener.OnError(MediaPlayer player, MediaError error, int what)
		{
			State = MediaPlayerState.Error;

			var listener = Listener;
			if (listener != null) {
				return listener.OnError(player as SelbevioMediaPlayer, error, what);
			}

			return false;
		}
		#endregion

		#region Listeners are final
		/// <summary>
		/// Each of these setters throws, so no caller can replace the handlers installed by the
		/// constructor; replacing one would stop the State updates and the forwarding to Listener.
		/// </summary>
		public override void SetOnCompletionListener(MediaPlayer.IOnCompletionListener listener)
		{
			throw new InvalidOperationException("MediaPlayer listeners are not overridable");
		}

		public override void SetOnPreparedListener(MediaPlayer.IOnPreparedListener listener)
		{
			throw new InvalidOperationException("MediaPlayer listeners are not overridable");
		}

		public override void SetOnSeekCompleteListener(MediaPlayer.IOnSeekCompleteListener listener)
		{
			throw new InvalidOperationException("MediaPlayer listeners are not overridable");
		}

		public override void SetOnBufferingUpdateListener(MediaPlayer.IOnBufferingUpdateListener listener)
		{
			throw new InvalidOperationException("MediaPlayer listeners are not overridable");
		}

		public override void SetOnInfoListener(MediaPlayer.IOnInfoListener listener)
		{
			throw new InvalidOperationException("MediaPlayer listeners are not overridable");
		}

		public override void SetOnErrorListener(MediaPlayer.IOnErrorListener listener)
		{
			throw new InvalidOperationException("MediaPlayer listeners are not overridable");
		}
		#endregion
	}

	/// <summary>
	/// In this class, only OnError sets Error and only OnCompletion sets Completed.
	/// </summary>
	enum MediaPlayerState
	{
		Reset,
		Resetting,
		Preparing,
		Prepared,
		Completed,
		Error
	}

	public enum AudioFocus
	{
		// Focused: the MediaPlayer is allowed to play at full volume
		Focused,
		// NoFocusCanDuck: the app doesn't have the audio focus, so it should quiet down (duck) to provide minimal disruption to whatever is playing
		NoFocusCanDuck,
		// NoFocusNoDuck: the app doesn't have audio focus, so it must pause playback immediately
		NoFocusNoDuck,
	}

	/// <summary>
	/// Each method is called after the player has updated State. The bool from OnInfo and OnError
	/// is passed back to Android unchanged as the handled flag.
	/// </summary>
	interface ISelbevioMediaPlayerListener
	{
		void OnCompletion(SelbevioMediaPlayer player);
		void OnPrepared(SelbevioMediaPlayer player);
		void OnSeekComplete(SelbevioMediaPlayer player);
		void OnBufferingUpdate(SelbevioMediaPlayer player, int percent);

		bool OnInfo(SelbevioMediaPlayer player, MediaInfo what, int extra);
		bool OnError(SelbevioMediaPlayer player, MediaError error, int what);
	}
}
