/*
 * Typed views over the IPC Message that passes between the front end and the player process. Each
 * class fixes its message Type and maps its properties onto the two integer arguments or onto
 * named entries of the JSON payload. Keys, key lists and track data go in the payload. KeyList
 * converts key lists to and from JSON arrays of strings.
 */
using System.Collections.Generic;
using System.Linq;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Ipc;

namespace Selbevio.Player.Ipc
{
    // The front end's command to the player: IntArg1 the command, IntArg2 its value.
    public class PlayerCommandMessage : Message
    {
        public override int Type { get { return MessageTypes.PlayerCommand; } }

        public PlayerCommand Command {
            get { return (PlayerCommand) IntArg1; }
            set { IntArg1 = (int) value; }
        }

        /// <summary>
        /// Its meaning depends on Command.
        /// </summary>
        public int Value {
            get { return IntArg2; }
            set { IntArg2 = value; }
        }
    }

    // Plays a source's tracks, from one of them (IntArg1), shuffled or not (IntArg2).
    public class LoadSourceMessage : Message
    {
        public override int Type { get { return MessageTypes.LoadSource; } }

        public ObjectKey SourceKey {
            get { return new ObjectKey (Get<string> ("source")); }
            set { Payload ["source"] = value.ToString (); }
        }

        public IList<ObjectKey> TrackKeys {
            // A missing "tracks" entry reads as an empty list.
            get { return KeyList.Read (Get<JsonArray> ("tracks")); }
            set { Payload ["tracks"] = KeyList.Write (value); }
        }

        // What the front end knows of the tracks, for a player that can't ask the service.
        public JsonArray TrackData {
            // Absent data reads as a new empty array rather than null.
            get { return Get<JsonArray> ("data") ?? new JsonArray (); }
            set { Payload ["data"] = value; }
        }

        public int StartIndex {
            get { return IntArg1; }
            set { IntArg1 = value; }
        }

        public bool Shuffle {
            // It is stored as 0 or 1 in IntArg2, and any nonzero value reads as true.
            get { return IntArg2 != 0; }
            set { IntArg2 = value ? 1 : 0; }
        }
    }

    // The player's state, sent to the front end whenever it changes.
    public class PlayerStateMessage : Message
    {
        public override int Type { get { return MessageTypes.PlayerState; } }

        public PlayerStatus Status {
            get { return (PlayerStatus) IntArg1; }
            set { IntArg1 = (int) value; }
        }

        // In milliseconds.
        public int Position {
            get { return IntArg2; }
            set { IntArg2 = value; }
        }

        /// <summary>
        /// Only Status and Position use the integer arguments, and every other field of this
        /// message lives in the payload.
        /// </summary>
        public int Duration {
            get { return Get<int> ("duration"); }
            set { Payload ["duration"] = value; }
        }

        public ObjectKey SourceKey {
            get { return new ObjectKey (Get<string> ("source")); }
            set { Payload ["source"] = value.ToString (); }
        }

        public IList<ObjectKey> Sequence {
            get { return KeyList.Read (Get<JsonArray> ("sequence")); }
            set { Payload ["sequence"] = KeyList.Write (value); }
        }

        public int Index {
            get { return Get<int> ("index"); }
            set { Payload ["index"] = value; }
        }

        public bool Shuffle {
            // Here shuffle is a payload bool, unlike LoadSourceMessage, which keeps it in IntArg2.
            get { return Get<bool> ("shuffle"); }
            set { Payload ["shuffle"] = value; }
        }

        public RepeatMode Repeat {
            // The mode is stored as the enum's integer value.
            get { return (RepeatMode) Get<int> ("repeat"); }
            set { Payload ["repeat"] = (int) value; }
        }

        // 0 to 100.
        public int DownloadProgress {
            get { return Get<int> ("download"); }
            set { Payload ["download"] = value; }
        }
    }

    public class TrackPlaybackErrorMessage : ErrorMessage
    {
        public override int Type { get { return MessageTypes.TrackPlaybackError; } }

        public ObjectKey TrackKey {
            get { return new ObjectKey (Get<string> ("track")); }
            set { Payload ["track"] = value.ToString (); }
        }

        public TrackPlaybackInfoError PlaybackInfoError {
            get { return (TrackPlaybackInfoError) IntArg1; }
            // The error travels as its integer value in IntArg1.
            set { IntArg1 = (int) value; }
        }
    }

    // A setting the front end changed, for the player process to read again.
    public class SettingChangedMessage : Message
    {
        public override int Type { get { return MessageTypes.SettingChanged; } }

        public string SettingName {
            get { return Get<string> ("name"); }
            set { Payload ["name"] = value; }
        }
    }

    /// <summary>
    /// This message carries nothing but its type.
    /// </summary>
    public class PlayerWidgetRefreshMessage : Message
    {
        public override int Type { get { return MessageTypes.PlayerWidgetRefresh; } }
    }

    // Lists of keys as the messages carry them: a JSON array of their strings.
    static class KeyList
    {
        public static IList<ObjectKey> Read (JsonArray keys)
        {
            // A null array reads as an empty list, and each element is cast to string before it
            // becomes an ObjectKey.
            return (keys ?? new JsonArray ()).Select (k => new ObjectKey ((string) k)).ToList ();
        }

        public static JsonArray Write (IEnumerable<ObjectKey> keys)
        {
            var array = new JsonArray ();
            // Each key is written in its ToString form, the same string form the single-key
            // properties store.
            array.AddRange (keys.Select (k => (object) k.ToString ()));
            return array;
        }
    }
}
