/*
 * Carries player IPC messages between processes over Android Messengers. Incoming Android messages
 * arrive on IncomingMessageHandler behind InboundMessenger, are converted by the factory and
 * raised through MessagesAvailable. When ListenToConnections is set, a hello or goodbye message
 * adds or removes its reply messenger in the outbound list. Send converts each message once and
 * delivers a copy to every outbound messenger, dropping any whose remote side fails with
 * RemoteException. The outbound list is locked on every access.
 */
using System;
using System.Collections.Generic;

using Android.OS;

using Selbevio.Player.Ipc;
using Selbevio.Ipc;

using Message = Selbevio.Ipc.Message;

namespace Selbevio.Player
{
	public class AndroidPlayerMessageBus : IMessageBus
	{
		private const string TAG = "AndroidPlayerMessageBus";
		
	    public event EventHandler<MessagesAvailableEventArgs> MessagesAvailable;
				
		public Messenger InboundMessenger { get; private set; }
		
		public bool ListenToConnections { get; set; }
		
		private AndroidMessageFactory factory = new AndroidMessageFactory();
		
		private List<Messenger> outbound_messengers = new List<Messenger>();
		
		public AndroidPlayerMessageBus ()
		{
			InboundMessenger = new Messenger (new IncomingMessageHandler (this));
		}
		
		public void SendIfRunning (params Message[] messages)
		{
		    Send (messages);
		}
		
		public void Send (params Message[] messages)
		{
		    foreach (Message m in messages)
		        Send (m);
		}
		
		private void Send (Message message)
		{
			Android.OS.Message amsg = factory.Write (message);
			
			// Send it out to all the attached connections
			lock (outbound_messengers) {
			
				// Walking from the end lets RemoveAt drop a dead messenger without skipping the
				// next one. Each send gets its own copy from Message.Obtain, since a sent Android
				// message cannot be reused for another send.
				for (int i = outbound_messengers.Count - 1; i > -1; i--) {
					
					try {
					
						outbound_messengers [i].Send (Android.OS.Message.Obtain (amsg));
					
					} catch (RemoteException) {
					
						outbound_messengers.RemoveAt (i);
						
					}
					
				}
				
			}
				
		}
		
		private void OnMessageRecieved (Message message)
		{
			if (message is InternalMessage) {
				
				// With ListenToConnections off, internal messages are dropped entirely and never
				// reach MessagesAvailable. All other messages are always raised.
				if (!ListenToConnections) {
					return;
				}
				
				var im = message as InternalMessage;
				
				if (message is HelloMessage) {
					AddOutboundConnection ((Messenger) im.Token);
				} else if (message is GoodbyeMessage) {
					RemoveOutboundConnection ((Messenger) im.Token);
				}
				
			}
			
		    var handler = MessagesAvailable;
		    if (handler != null)
		        handler (this, new MessagesAvailableEventArgs (message));
		}
		
		public void AddOutboundConnection (Messenger connection)
		{
			lock (outbound_messengers) {
			
				// Duplicate hellos from the same messenger leave a single entry.
				if (outbound_messengers.Contains (connection)) {
					return;
				}
				
				outbound_messengers.Add (connection);
			
			}
		}
		
		public void RemoveOutboundConnection (Messenger connection)
		{
			lock (outbound_messengers) {
				outbound_messengers.Remove (connection);
			}
		}
		
		public void ClearOutboundConnections ()
		{
			lock (outbound_messengers) {
				outbound_messengers.Clear ();
			}
		}
		
		private class AndroidMessageFactory : MessageFactory
		{
			
			public AndroidMessageFactory ()
			{
				MessageTypes.Register (this);
			}
			
			public Message Read (Android.OS.Message message)
			{
				string json = null;

				// PeekData avoids creating an empty bundle for messages that carry no JSON.
				if (message.PeekData () != null) {
					json = message.Data.GetString ("json");
				}
				
				var m = CreateMessage (message.What, message.Arg1, message.Arg2, json);
				
				if (m is InternalMessage) {
					(m as InternalMessage).Token = message.ReplyTo;
				}
				
				// When counts from the device's boot
				m.Timestamp = DateTime.UtcNow.AddMilliseconds (message.When - SystemClock.UptimeMillis ());
				return m;
			}
			
			public Android.OS.Message Write (Message message)
			{
				// The target handler is left null, and the Messenger that sends the message
				// supplies it. The JSON goes under the same "json" key that Read looks up, and is
				// left out when empty.
				var msg = Android.OS.Message.Obtain (null, message.Type, message.IntArg1, message.IntArg2);
				if (!String.IsNullOrEmpty (message.JsonString)) {
					msg.Data.PutString ("json", message.JsonString);
				}
				if (message is InternalMessage) {
					msg.ReplyTo = (Messenger) (message as InternalMessage).Token;
				}
				
				return msg;
			}
			
			private static DateTime UNIX_EPOCH = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			
		}
		
		private class IncomingMessageHandler : Handler
		{
			
			private AndroidPlayerMessageBus bus;
			
			public IncomingMessageHandler (AndroidPlayerMessageBus bus)
			{
				this.bus = bus;
			}
			
			public override void HandleMessage (Android.OS.Message message)
			{
				var m = bus.factory.Read (message);
				if (m is InternalMessage) {
					(m as InternalMessage).Token = message.ReplyTo;
				}
				
				bus.OnMessageRecieved (m);
			}
			
		}
		
	}
}
