/*
 * Provides file storage under a root directory and reports how much free space is left there. A
 * root path that contains the external storage path is treated as removable. For such a root, a
 * broadcast receiver follows mount, removal and unmount events to keep Available in step with
 * whether external storage is mounted writable. The root directory is created whenever storage is
 * usable at construction or becomes writable after a mount.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;

using Hyena;

namespace Selbevio.Local
{
    public class AndroidFileStorageProvider : FileStorageProvider
    {
        const string TAG = "AndroidFileStorageProvider";
        
        bool is_external;
        Context context;
        
        public AndroidFileStorageProvider (Context context, string root)
        {
            this.context = context;
            root_path = root;
            // The check is a substring test on the path. Only external roots get the receiver, and
            // only they have Available computed here.
            is_external = root_path.Contains (Android.OS.Environment.ExternalStorageDirectory.AbsolutePath);
            if (is_external) {
                IntentFilter filter = new IntentFilter ();
                filter.AddAction (Intent.ActionMediaMounted);
                filter.AddAction (Intent.ActionMediaRemoved);
                filter.AddAction (Intent.ActionMediaNofs);
                filter.AddAction (Intent.ActionMediaUnmounted);
                filter.AddAction (Intent.ActionMediaEject);
                filter.AddDataScheme ("file");
                // A file scheme is added because media broadcasts carry the mount point as a file
                // URI, and a filter without it would match none of them.
                context.RegisterReceiver (new Receiver (this), filter);
                Available = CanWriteToStorage ();
            }
            if (fs_available) {
                Initialize ();
            }
        }

        void Initialize ()
        {
            if (!DirectoryExists (root_path)) {
                CreateDirectory (root_path);
            }
        }
        
        public override long AvailableFreeSpace {
            get {
                StatFs stat = new StatFs (root_path);
                // Both values are widened to long before multiplying. For example, 1,000,000
                // blocks of 4096 bytes gives 4,096,000,000, which is beyond the range of int.
                long free_bytes = (long) stat.AvailableBlocks * (long) stat.BlockSize;
                return free_bytes;
            }
        }
        
        private class Receiver : BroadcastReceiver
        {
            AndroidFileStorageProvider storage_provider;
        
            public Receiver (AndroidFileStorageProvider storage_provider)
            {
                this.storage_provider = storage_provider;
            }
            
            public override void OnReceive (Context context, Intent intent)
            {
                if (intent.Action == Intent.ActionMediaMounted) {
                    // A mount flagged read-only leaves Available unchanged. A writable mount
                    // recomputes it and recreates the root if needed.
                    if (!intent.GetBooleanExtra ("read-only", false)) {
                        storage_provider.Available = storage_provider.CanWriteToStorage ();
                        storage_provider.Initialize ();
                    }
                } else if (intent.Action == Intent.ActionMediaRemoved 
                        || intent.Action == Intent.ActionMediaUnmounted
                        || intent.Action == Intent.ActionMediaNofs) {
                    storage_provider.Available = false;
                }
            }
        }
        
        bool CanWriteToStorage () 
        {
            string state = Android.OS.Environment.ExternalStorageState;
            
            // Returns true only when the state is exactly the mounted, writable state.
            if (state != Environment.MediaMounted || state == Environment.MediaMountedReadOnly) {
                return false;
            }
            
            return true;
        }
    }
}
