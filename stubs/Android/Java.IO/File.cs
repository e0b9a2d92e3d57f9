// Stand-in for java.io.File and RandomAccessFile, and java.nio's file locks, on .NET files.
using System.IO;

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        readonly string path;

        public File (string path)
        {
            this.path = path;
        }

        public File (File parent, string child)
        {
            path = Path.Combine (parent.path, child);
        }

        public string AbsolutePath { get { return Path.GetFullPath (path); } }

        public bool Mkdirs ()
        {
            if (Directory.Exists (path))
                return false;
            Directory.CreateDirectory (path);
            return true;
        }

        public override string ToString ()
        {
            return path;
        }
    }

    public class RandomAccessFile : Java.Lang.Object
    {
        public RandomAccessFile (File file, string mode)
        {
            // The mode is ignored: the file is always opened for reading and writing and created
            // if missing, whereas Java throws for a missing file opened with "r".
            Channel = new Java.Nio.Channels.FileChannel (new FileStream (file.AbsolutePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite));
        }

        public Java.Nio.Channels.FileChannel Channel { get; private set; }
    }
}

namespace Java.Nio.Channels
{
    // The app's processes share one OS process here, so a file's lock is a semaphore that every load
    // context finds in AppContext under the file's path.
    public class FileChannel : Java.Lang.Object
    {
        readonly FileStream stream;

        internal FileChannel (FileStream stream)
        {
            this.stream = stream;
        }

        System.Threading.SemaphoreSlim Semaphore {
            get {
                lock (typeof (System.AppContext)) {
                    const string KEY = "android.stand-in.file-locks";
                    var locks = System.AppContext.GetData (KEY) as System.Collections.Concurrent.ConcurrentDictionary<string, System.Threading.SemaphoreSlim>;
                    if (locks == null)
                        System.AppContext.SetData (KEY, locks = new System.Collections.Concurrent.ConcurrentDictionary<string, System.Threading.SemaphoreSlim> ());
                    return locks.GetOrAdd (stream.Name, _ => new System.Threading.SemaphoreSlim (1, 1));
                }
            }
        }

        public FileLock Lock ()
        {
            // A second lock on the same path from this process blocks here; Java throws
            // OverlappingFileLockException instead.
            Semaphore.Wait ();
            return new FileLock (Semaphore);
        }

        public FileLock TryLock ()
        {
            return Semaphore.Wait (0) ? new FileLock (Semaphore) : null;
        }

        public void Close ()
        {
            stream.Dispose ();
        }
    }

    public class FileLock : Java.Lang.Object
    {
        readonly System.Threading.SemaphoreSlim semaphore;

        internal FileLock (System.Threading.SemaphoreSlim semaphore)
        {
            this.semaphore = semaphore;
            IsValid = true;
        }

        public bool IsValid { get; private set; }

        public void Release ()
        {
            IsValid = false;
            semaphore.Release ();
        }
    }
}
