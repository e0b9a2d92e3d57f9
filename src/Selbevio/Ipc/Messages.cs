/*
 * Messages that the app's processes exchange over a bus: each has an integer type, two integer
 * arguments and a JSON payload that subclasses read and write by name. A receiver rebuilds a
 * message through MessageFactory, which maps the type number to a constructor registered by
 * MessageTypes.Register and then sets the two arguments and the payload string. The factory
 * restores only those three, so data such as ErrorMessage's stop flag is kept in an integer
 * argument, and Timestamp and Token are not set by it.
 */
using System;
using System.Collections.Generic;
using Hyena.Json;

namespace Selbevio.Ipc
{
    // A message between the app's processes: its type, two numbers, and a JSON payload.
    public abstract class Message
    {
        readonly JsonObject payload = new JsonObject ();

        public abstract int Type { get; }
        public int IntArg1 { get; set; }
        public int IntArg2 { get; set; }
        public DateTime Timestamp { get; set; }

        protected JsonObject Payload { get { return payload; } }

        public string JsonString {
            // An empty payload reads as null, which the setter ignores, so a message with no
            // payload round-trips unchanged.
            get { return payload.Count == 0 ? null : payload.ToString (); }
            internal set {
                if (String.IsNullOrEmpty (value))
                    return;
                // Merges the parsed pairs into the existing payload instead of replacing it; the
                // string must parse to a JSON object or the cast throws.
                foreach (var pair in (JsonObject) new Deserializer (value).Deserialize ())
                    payload [pair.Key] = pair.Value;
            }
        }

        protected T Get<T> (string name)
        {
            object value;
            // A missing name or a value of another type gives default (T), e.g. null for string.
            return payload.TryGetValue (name, out value) && value is T ? (T) value : default (T);
        }
    }

    // A message about the connection itself; its token is the sender's reply channel.
    public abstract class InternalMessage : Message
    {
        public object Token { get; set; }
    }

    public class HelloMessage : InternalMessage
    {
        public override int Type { get { return MessageTypes.Hello; } }
    }

    public class GoodbyeMessage : InternalMessage
    {
        public override int Type { get { return MessageTypes.Goodbye; } }
    }

    // An error to show the user; whether playback stops with it.
    public class ErrorMessage : Message
    {
        public override int Type { get { return MessageTypes.Error; } }

        public string Message {
            get { return Get<string> ("message"); }
            set { Payload ["message"] = value; }
        }

        public bool StopPlayback {
            // Kept in IntArg2 so it crosses the bus as a number; any nonzero value reads as true.
            get { return IntArg2 != 0; }
            set { IntArg2 = value ? 1 : 0; }
        }
    }

    public class MessagesAvailableEventArgs : EventArgs
    {
        public MessagesAvailableEventArgs (params Message [] messages)
        {
            Messages = messages;
        }

        public Message [] Messages { get; private set; }
    }

    public interface IMessageBus
    {
        event EventHandler<MessagesAvailableEventArgs> MessagesAvailable;
        void Send (params Message [] messages);
    }

    // Makes the message of a type from what crossed the bus.
    public class MessageFactory
    {
        readonly Dictionary<int, Func<Message>> types = new Dictionary<int, Func<Message>> ();

        public void Register (int type, Func<Message> create)
        {
            // A later registration for the same type replaces the earlier one.
            types [type] = create;
        }

        protected Message CreateMessage (int type, int arg1, int arg2, string json)
        {
            Func<Message> create;
            // Unregistered numbers throw, so MessageTypes.Register must have run on the factory
            // before it rebuilds messages.
            if (!types.TryGetValue (type, out create))
                throw new ArgumentException ("Unknown message type " + type);
            var message = create ();
            message.IntArg1 = arg1;
            message.IntArg2 = arg2;
            // The JSON is applied after the arguments and merges into the new message's empty
            // payload.
            message.JsonString = json;
            return message;
        }
    }

    public static class MessageTypes
    {
        /// <summary>
        /// These numbers identify messages between processes, so the sender and the receiver must
        /// map them to the same classes.
        /// </summary>
        public const int Hello = 1;
        public const int Goodbye = 2;
        public const int Error = 3;
        public const int TrackPlaybackError = 4;
        public const int PlayerState = 10;
        public const int PlayerCommand = 11;
        public const int LoadSource = 12;
        public const int SettingChanged = 13;
        public const int PlayerWidgetRefresh = 14;

        public static void Register (MessageFactory factory)
        {
            factory.Register (Hello, () => new HelloMessage ());
            factory.Register (Goodbye, () => new GoodbyeMessage ());
            factory.Register (Error, () => new ErrorMessage ());
            factory.Register (TrackPlaybackError, () => new Player.Ipc.TrackPlaybackErrorMessage ());
            factory.Register (PlayerState, () => new Player.Ipc.PlayerStateMessage ());
            factory.Register (PlayerCommand, () => new Player.Ipc.PlayerCommandMessage ());
            factory.Register (LoadSource, () => new Player.Ipc.LoadSourceMessage ());
            factory.Register (SettingChanged, () => new Player.Ipc.SettingChangedMessage ());
            factory.Register (PlayerWidgetRefresh, () => new Player.Ipc.PlayerWidgetRefreshMessage ());
        }
    }
}
