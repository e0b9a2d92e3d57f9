/*
 * Models app storage in two layers: FileStorageProvider reports whether the platform storage is
 * available and how much room it has, and FileStore, one shared instance set by
 * SetStorageProvider, adds a free-space floor and builds paths under its root. A change in the
 * provider's availability is passed on as FileStore's StateChanged, which is also raised when
 * CheckStorageSpace with notify sees the space state flip.
 */
using System;
using System.IO;

namespace Selbevio.Local
{
    // Where the app keeps its files, as the platform provides it (external storage, say).
    public class FileStorageProvider
    {
        protected string root_path;
        protected bool fs_available = true;

        public event EventHandler StateChanged;

        public bool Available {
            get { return fs_available; }
            set {
                // StateChanged is raised only on a real change, so setting the same value twice
                // notifies once.
                if (fs_available == value)
                    return;
                fs_available = value;
                var handler = StateChanged;
                if (handler != null)
                    handler (this, EventArgs.Empty);
            }
        }

        public virtual long AvailableFreeSpace {
            // Reads the drive that holds root_path; with root_path unset, GetFullPath throws.
            get { return new DriveInfo (Path.GetPathRoot (Path.GetFullPath (root_path))).AvailableFreeSpace; }
        }

        public bool DirectoryExists (string path)
        {
            return Directory.Exists (path);
        }

        public void CreateDirectory (string path)
        {
            Directory.CreateDirectory (path);
        }
    }

    // The app's file store over the platform's storage provider.
    public class FileStore
    {
        // Below this much free space, nothing more is stored.
        const long MINIMUM_FREE_SPACE = 64 * 1024 * 1024;

        static FileStore instance;

        readonly FileStorageProvider provider;

        FileStore (string path, FileStorageProvider provider)
        {
            Path = path;
            this.provider = provider;
            // Each new FileStore subscribes to the provider it is given.
            provider.StateChanged += (sender, e) => OnStateChanged ();
        }

        public static FileStore Instance { get { return instance; } }

        public static void SetStorageProvider (string path, FileStorageProvider provider)
        {
            // Replaces the shared instance; anything subscribed to the old instance's StateChanged
            // keeps listening to that one.
            instance = new FileStore (path, provider);
        }

        public event EventHandler StateChanged;

        public string Path { get; private set; }
        /// <summary>
        /// False when the provider is unavailable or when the last CheckStorageSpace found less
        /// than 64 MiB free; IsOutOfSpace changes only when CheckStorageSpace runs.
        /// </summary>
        public bool Available { get { return provider.Available && !IsOutOfSpace; } }
        public long FreeSpace { get { return provider.AvailableFreeSpace; } }
        public bool IsOutOfSpace { get; private set; }

        // Checks the free space again; with notify, tells listeners when the answer changes.
        public void CheckStorageSpace (bool notify)
        {
            bool out_of_space = FreeSpace < MINIMUM_FREE_SPACE;
            // An unchanged answer returns early, so listeners hear only flips.
            if (out_of_space == IsOutOfSpace)
                return;
            IsOutOfSpace = out_of_space;
            if (notify)
                OnStateChanged ();
        }

        public string GetPath (params string [] parts)
        {
            var path = System.IO.Path.Combine (Path, System.IO.Path.Combine (parts));
            // Creates the parent directory on every call, so GetPath ("audio", "x.wav") leaves the
            // audio directory in place even if the file is never written.
            Directory.CreateDirectory (System.IO.Path.GetDirectoryName (path));
            return path;
        }

        void OnStateChanged ()
        {
            var handler = StateChanged;
            if (handler != null)
                handler (this, EventArgs.Empty);
        }
    }
}
