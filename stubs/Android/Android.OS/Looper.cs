// Stand-in for android.os.Looper, Handler, Message and SystemClock: one main thread per process runs
// the messages posted to it in the order of their time.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.OS
{
    public static class SystemClock
    {
        /// <summary>
        /// Uptime counts from the first use of this class, not from the device's boot as on
        /// Android.
        /// </summary>
        static readonly Stopwatch clock = Stopwatch.StartNew ();

        public static long UptimeMillis ()
        {
            return clock.ElapsedMilliseconds;
        }
    }

    public sealed class Looper : Java.Lang.Object
    {
        [ThreadStatic] static Looper current;

        readonly List<Message> queue = new List<Message> ();
        readonly Thread thread;
        bool running;
        long last_activity;

        public static Looper MainLooper { get; private set; }

        public static Looper MyLooper ()
        {
            return current;
        }

        Looper (string name)
        {
            thread = new Thread (Loop) { IsBackground = true, Name = name };
        }

        // Starts the process's main thread; everything the process does runs on it.
        internal static Looper StartMain (string name)
        {
            MainLooper = new Looper (name);
            MainLooper.thread.Start ();
            return MainLooper;
        }

        internal void Enqueue (Message message)
        {
            lock (queue) {
                int i = queue.Count;
                while (i > 0 && queue [i - 1].When > message.When)
                    i--;
                queue.Insert (i, message);
                Monitor.PulseAll (queue);
            }
        }

        internal void Remove (Handler handler, Action callback)
        {
            lock (queue)
                queue.RemoveAll (m => (handler == null || m.Target == handler) && (callback == null || m.Callback == callback));
        }

        // Runs the action on this looper's thread and waits for it.
        internal void Invoke (Action action)
        {
            if (Thread.CurrentThread == thread) {
                action ();
                return;
            }
            System.Exception error = null;
            using (var done = new ManualResetEventSlim ()) {
                new Handler (this).Post (() => {
                    try {
                        action ();
                    } catch (System.Exception e) {
                        error = e;
                    } finally {
                        done.Set ();
                    }
                });
                done.Wait ();
            }
            if (error != null)
                throw new AggregateException (error);
        }

        // Idle: nothing is running or due, and nothing has run for the quiet period.
        internal bool IsIdle (long quietMillis)
        {
            lock (queue) {
                long now = SystemClock.UptimeMillis ();
                if (running || (queue.Count > 0 && queue [0].When <= now))
                    return false;
                return now - last_activity >= quietMillis;
            }
        }

        void Loop ()
        {
            current = this;
            while (true) {
                Message next;
                lock (queue) {
                    while (true) {
                        long now = SystemClock.UptimeMillis ();
                        if (queue.Count > 0 && queue [0].When <= now)
                            break;
                        int wait = queue.Count == 0 ? Timeout.Infinite : (int) Math.Min (int.MaxValue, queue [0].When - now);
                        Monitor.Wait (queue, wait);
                    }
                    next = queue [0];
                    queue.RemoveAt (0);
                    running = true;
                }
                try {
                    next.Target.DispatchMessage (next);
                } catch (System.Exception e) {
                    // Uncaught: the device shows the crash, and the thread's handler gets it, as on Android.
                    Android.Runtime.Kernel.Enqueue ("crash", e.ToString ());
                    var handler = Java.Lang.Thread.DefaultUncaughtExceptionHandler;
                    if (handler != null)
                        handler.UncaughtException (new Java.Lang.Thread (), e as Java.Lang.Throwable ?? new Java.Lang.JavaProxyThrowable (e));
                } finally {
                    lock (queue) {
                        running = false;
                        last_activity = SystemClock.UptimeMillis ();
                    }
                }
            }
        }
    }

    public class Handler : Java.Lang.Object
    {
        readonly Looper looper;

        /// <summary>
        /// With no looper on the calling thread this falls back to the main looper, whereas
        /// Android's no-argument Handler constructor throws.
        /// </summary>
        public Handler () : this (Looper.MyLooper () ?? Looper.MainLooper)
        {
        }

        public Handler (Looper looper)
        {
            this.looper = looper;
        }

        public virtual void HandleMessage (Message msg)
        {
        }

        internal void DispatchMessage (Message msg)
        {
            if (msg.Callback != null)
                msg.Callback ();
            else
                HandleMessage (msg);
        }

        public bool Post (Action action)
        {
            return PostDelayed (action, 0);
        }

        public bool PostDelayed (Action action, long delayMillis)
        {
            var msg = Message.Obtain (this);
            msg.Callback = action;
            return SendMessageDelayed (msg, delayMillis);
        }

        public void RemoveCallbacks (Action action)
        {
            looper.Remove (this, action);
        }

        public bool SendMessage (Message msg)
        {
            return SendMessageDelayed (msg, 0);
        }

        public bool SendMessageDelayed (Message msg, long delayMillis)
        {
            msg.Target = this;
            msg.When = SystemClock.UptimeMillis () + Math.Max (0, delayMillis);
            looper.Enqueue (msg);
            // Always true here, as the looper never quits; Android returns false when the target
            // looper is exiting.
            return true;
        }
    }

    public sealed class Message : Java.Lang.Object
    {
        Bundle data;

        public int What { get; set; }
        public int Arg1 { get; set; }
        public int Arg2 { get; set; }
        public Java.Lang.Object Obj { get; set; }
        public Messenger ReplyTo { get; set; }
        public long When { get; internal set; }
        public Handler Target { get; set; }
        internal Action Callback { get; set; }

        public Bundle Data {
            get { return data ?? (data = new Bundle ()); }
            set { data = value; }
        }

        public Bundle PeekData ()
        {
            return data;
        }

        /// <summary>
        /// A new message each time, whereas Android takes one from its recycled pool.
        /// </summary>
        public static Message Obtain (Handler h)
        {
            return new Message { Target = h };
        }

        public static Message Obtain (Handler h, int what, int arg1, int arg2)
        {
            return new Message { Target = h, What = what, Arg1 = arg1, Arg2 = arg2 };
        }

        public static Message Obtain (Message orig)
        {
            return new Message {
                What = orig.What, Arg1 = orig.Arg1, Arg2 = orig.Arg2, Obj = orig.Obj, ReplyTo = orig.ReplyTo,
                Target = orig.Target, Callback = orig.Callback, When = orig.When,
                data = orig.data == null ? null : new Bundle (orig.data)
            };
        }
    }
}
