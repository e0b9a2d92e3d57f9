// Stand-in for android.os.Messenger, IBinder and Binder. A Messenger that crosses into another process
// travels as its port, a delegate of framework types only, so both processes' copies of this assembly
// can use it; messages cross as what, arg1, arg2, a map of plain values and the reply port.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Android.OS
{
    public interface IBinder : Android.Runtime.IJavaObject
    {
    }

    public interface IInterface : Android.Runtime.IJavaObject
    {
    }

    public class Binder : Java.Lang.Object, IBinder
    {
    }

    public class RemoteException : Android.Util.AndroidException
    {
    }

    public sealed class Messenger : Java.Lang.Object
    {
        static readonly ConditionalWeakTable<Action<object []>, Messenger> proxies = new ConditionalWeakTable<Action<object []>, Messenger> ();

        readonly Handler handler;
        Action<object []> port;

        public Messenger (Handler target)
        {
            handler = target;
        }

        public Messenger (IBinder target)
        {
            var binder = (MessengerBinder) target;
            handler = binder.Messenger.handler;
            port = binder.Messenger.port;
        }

        Messenger (Action<object []> port)
        {
            this.port = port;
        }

        public IBinder Binder {
            get { return new MessengerBinder (this); }
        }

        public void Send (Message message)
        {
            if (handler != null)
                handler.SendMessage (message);
            else
                port (Pack (message));
        }

        public override bool Equals (object obj)
        {
            var other = obj as Messenger;
            return other != null && (handler != null ? handler == other.handler : port == other.port);
        }

        public override int GetHashCode ()
        {
            return handler != null ? handler.GetHashCode () : port.GetHashCode ();
        }

        // The messenger as it crosses into another process.
        internal Action<object []> Port {
            get {
                if (port == null) {
                    var target = handler;
                    port = packed => target.SendMessage (Unpack (packed));
                    proxies.AddOrUpdate (port, this);
                }
                return port;
            }
        }

        internal static Messenger FromPort (Action<object []> port)
        {
            return port == null ? null : proxies.GetValue (port, p => new Messenger (p));
        }

        static object [] Pack (Message message)
        {
            var data = message.PeekData ();
            return new object [] {
                message.What, message.Arg1, message.Arg2,
                data == null ? null : new Dictionary<string, object> (data.Values),
                message.ReplyTo == null ? null : message.ReplyTo.Port
            };
        }

        static Message Unpack (object [] packed)
        {
            var message = Message.Obtain (null, (int) packed [0], (int) packed [1], (int) packed [2]);
            if (packed [3] != null)
                foreach (var pair in (Dictionary<string, object>) packed [3])
                    message.Data.Values [pair.Key] = pair.Value;
            message.ReplyTo = FromPort ((Action<object []>) packed [4]);
            return message;
        }
    }

    // A messenger's binder, as a bound service hands it to its client.
    sealed class MessengerBinder : Binder
    {
        public readonly Messenger Messenger;

        public MessengerBinder (Messenger messenger)
        {
            Messenger = messenger;
        }
    }
}
