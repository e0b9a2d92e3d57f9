/*
 * Provides an exclusive lock shared between processes, held as a file lock on mutexes/<name> under
 * the app's files directory. The monitor object serialises this process's threads around the
 * channel and lock fields. Lock blocks until the file lock is granted, TryLock returns at once,
 * and Release must follow a successful acquire. Each instance holds at most one lock and is not
 * reentrant.
 */
using System;
using Android.OS;
using Android.Content;
using Java.IO;
using Java.Nio.Channels;

namespace Selbevio.Util
{
    class ProcessMutex
    {
        const string TAG = "ProcessMutex";

        FileChannel channel;
        FileLock current_lock;

        File parent;
        string name;
        object monitor = new object ();

        public ProcessMutex(Context context, string name)
        {
            this.name = name;
            parent = new File (context.FilesDir, "mutexes");
            parent.Mkdirs();
        }

        public void Lock ()
        {
            lock (monitor) {
                // Locking twice on one instance throws instead of blocking.
                if (current_lock != null)
                    throw new InvalidOperationException ("A file lock is already present");

                var raf = new RandomAccessFile (new File (parent, name), "rw");
                channel = raf.Channel;
                try {
                    current_lock = channel.Lock ();
                } catch {
                    // If acquiring fails, the channel is closed and the exception passes to the
                    // caller.
                    channel.Close ();
                    channel = null;
                    throw;
                }
            }
        }

        public bool TryLock ()
        {
            lock (monitor) {
                // Returns false both when this instance already holds the lock and when another
                // holder has it; a refused attempt closes its channel.
                if (current_lock != null)
                    return false;

                var raf = new RandomAccessFile (new File (parent, name), "rw");
                channel = raf.Channel;
                current_lock = channel.TryLock ();
                if (current_lock == null) {
                    channel.Close ();
                    channel = null;
                }

                return current_lock != null;
            }
        }

        public void Release ()
        {
            lock (monitor) {
                // Releasing without a held lock throws.
                if (current_lock == null)
                    throw new InvalidOperationException ("A file lock is not present");

                current_lock.Release ();
                current_lock = null;
                channel.Close ();
                channel = null;
            }
        }

        public bool IsValid {
            get {
                lock (monitor) {
                    return current_lock != null ? current_lock.IsValid : false;
                }
            }
        }
    }
}
