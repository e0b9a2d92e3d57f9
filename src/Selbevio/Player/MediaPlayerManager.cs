/*
 * Keeps a fixed-size ring of SelbevioMediaPlayer instances and an index to the active one, with
 * NextMediaPlayer being the slot after it. The pool is filled at most once, either 250 ms after
 * construction or on the first CyclePlayers, whichever runs first. CyclePlayers resets the active
 * player and advances the index. A reset either restores a player in place or releases it and puts
 * a fresh one, with the same listener, in its slot.
 */
using System;
using System.Collections.Generic;
using Hyena;

namespace Selbevio.Player
{
	class MediaPlayerManager
	{
		const string TAG = "MediaPlayerManager";

		int pool_size;
		ISelbevioMediaPlayerListener mp_listener;

		public bool HasMultiplePlayers {
			get { return media_player_pool.Count > 1; }
		}

		/// <summary>
		/// -1 means no player has been activated yet; ActiveMediaPlayer then returns null and
		/// ResetActivePlayer does nothing.
		/// </summary>
		int active_media_player_index = -1;
		List<SelbevioMediaPlayer> media_player_pool = new List<SelbevioMediaPlayer>();

		public SelbevioMediaPlayer ActiveMediaPlayer {
			get { return active_media_player_index >= 0 ? media_player_pool[active_media_player_index] : null; }
		}

		public SelbevioMediaPlayer NextMediaPlayer {
			get { return HasMultiplePlayers ? media_player_pool[GetNextMediaPlayerIndex ()] : null; }
		}

		public MediaPlayerManager (int poolSize, ISelbevioMediaPlayerListener mediaPlayerListener)
		{
			pool_size = poolSize;
			mp_listener = mediaPlayerListener;

			Future.ScheduleOnce (TimeSpan.FromMilliseconds (250), () => SetupMediaPlayerPool (), null);
		}

		#region Player Reset Methods

		public void ResetActivePlayer ()
		{
			ResetPlayer (active_media_player_index);
		}

		public void ResetNextPlayer ()
		{
			if (!HasMultiplePlayers)
				return;

			ResetPlayer (GetNextMediaPlayerIndex ());
		}

		public void ResetAllPlayers ()
		{
			for (var i = 0; i < media_player_pool.Count; i++) {
				ResetPlayer (i);
			}
		}

		void ResetPlayer (int index)
		{
			// Out-of-range indexes are ignored, including -1 and any index before the pool is
			// filled.
			if (index < 0 || index >= media_player_pool.Count)
				return;

			var mp = media_player_pool [index];
			if (mp != null && !mp.IsReset) {
				bool released = false;
				try {
					// Players in error, mid-reset or mid-prepare skip Reset and go straight to
					// release.
					released = mp.State == MediaPlayerState.Error || mp.IsResetting || mp.IsPreparing;
					if (mp.IsPlaying) {
						Log.Info(TAG, "Stopping player at index {0} in state {1}", index, mp.State);
						mp.Stop ();
					}
					if (!released) {
						Log.Info(TAG, "Resetting player at index {0} in state {1}", index, mp.State);
						mp.Reset ();
					}
				} catch (Exception e) {
					Log.Error (TAG, e, "Exception when resetting media player {0}!", index);
					released = true;
				}

				// A player is replaced when it had to be released, when Reset threw, or when Reset
				// did not leave it reset.
				if (released || !mp.IsReset) {
					try {
						Log.Info(TAG, "Releasing player at index {0} in state {1}", index, mp.State);
						mp.Release ();
					} catch (Exception e) {
						Log.Error (TAG, e, "Exception when releasing media player {0}!", index);
					}
					media_player_pool[index] = mp = new SelbevioMediaPlayer { Listener = mp_listener };
				}
			}
		}

		#endregion

		public void CyclePlayers ()
		{
			ResetActivePlayer ();
			// On the first call, this fills the pool at once if the delayed setup has not run yet,
			// so the index below points at a real player.
			if (active_media_player_index < 0)
				SetupMediaPlayerPool ();

			active_media_player_index = GetNextMediaPlayerIndex ();
		}

		void SetupMediaPlayerPool ()
		{
			// The lock and the Count check stop the delayed call and CyclePlayers from filling the
			// pool twice.
			lock (media_player_pool) {
				if (media_player_pool.Count > 0)
					return;

				for (int i = 0; i < pool_size; i++) {
					media_player_pool.Add (new SelbevioMediaPlayer { Listener = mp_listener });
				}
			}
		}

		int GetNextMediaPlayerIndex ()
		{
			// Wraps around the ring: with two players, index 1 becomes 0, and the initial -1
			// becomes 0.
			int next = active_media_player_index + 1;
			if (next == media_player_pool.Count) {
				next = 0;
			}

			return next;
		}
	}
}
