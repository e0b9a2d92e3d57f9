/*
 * Declares the values the UI and the player process exchange: player states, repeat modes,
 * commands and playback errors. It also declares PlaybackKey, which pairs a track's key with the
 * version of its audio. Commands and repeat modes travel as their integer values, so reordering or
 * inserting members changes what existing messages and intent extras mean.
 */
using System;
using Selbevio.Data;

namespace Selbevio.Player
{
    public enum PlayerStatus
    {
        Stopped,
        Contacting,
        Loading,
        WaitingToBuffer,
        BufferingCantPlay,
        BufferingCanPlay,
        Prepared,
        Playing,
        Paused
    }

    public enum RepeatMode
    {
        None,
        Track,
        Queue
    }

    /// <summary>
    /// PlayerService casts an integer intent extra to this enum, and a missing extra reads as 0,
    /// which is Play.
    /// </summary>
    public enum PlayerCommand
    {
        Play,
        Pause,
        TogglePlay,
        Next,
        Previous,
        Stop,
        Seek,
        Shuffle,
        Repeat,
        Jump
    }

    public enum TrackPlaybackInfoError
    {
        Other,
        Finished,
        NetworkError,
        NotAllowed,
        NotFound,
        InvalidStream,
        MediaPlayerError,
        PlayingElsewhere,
        BadToken
    }

    // A track as the player plays it: its key and the version of its audio.
    public struct PlaybackKey : IEquatable<PlaybackKey>
    {
        public static readonly PlaybackKey Empty = new PlaybackKey (ObjectKey.Empty, 0);

        public PlaybackKey (ObjectKey key, long version)
        {
            ObjectKey = key;
            Version = version;
        }

        public ObjectKey ObjectKey { get; private set; }
        public long Version { get; private set; }

        /// <summary>
        /// The conversion drops the version, so keys for two versions of one track convert to equal
        /// ObjectKeys.
        /// </summary>
        public static implicit operator ObjectKey (PlaybackKey key)
        {
            return key.ObjectKey;
        }

        public bool Equals (PlaybackKey other)
        {
            // Two keys are equal only when both the object key and the version match; the hash
            // mixes both for the same reason.
            return ObjectKey == other.ObjectKey && Version == other.Version;
        }

        public override bool Equals (object obj)
        {
            return obj is PlaybackKey && Equals ((PlaybackKey) obj);
        }

        public override int GetHashCode ()
        {
            return ObjectKey.GetHashCode () ^ Version.GetHashCode ();
        }

        public static bool operator == (PlaybackKey a, PlaybackKey b)
        {
            return a.Equals (b);
        }

        public static bool operator != (PlaybackKey a, PlaybackKey b)
        {
            return !a.Equals (b);
        }

        public override string ToString ()
        {
            // The key's text, a dot, then the version; a version of 3 ends in ".3".
            return ObjectKey + "." + Version;
        }
    }
}
