// Stand-in for android.os: the build, storage, the process, power.
using System;
using Android.Runtime;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Froyo = 8,
        Honeycomb = 11,
        IceCreamSandwich = 14,
        JellyBean = 16
    }

    // The device: a phone on SDK level 16 (Jelly Bean).
    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get { return BuildVersionCodes.JellyBean; } }
            public static string Release { get { return "4.1.2"; } }
            public static string Codename { get { return "REL"; } }
            public static string Incremental { get { return "1"; } }
        }

        public static string Brand { get { return "selbevio"; } }
        public static string Device { get { return "stand-in"; } }
        public static string Display { get { return "stand-in-16"; } }
        public static string Fingerprint { get { return "selbevio/stand-in/stand-in:4.1.2/1:user/release-keys"; } }
        public static string Hardware { get { return "dotnet"; } }
        public static string Manufacturer { get { return "Selbevio"; } }
        public static string Model { get { return "Android stand-in"; } }
        public static string Product { get { return "stand-in"; } }
    }

    public static class Environment
    {
        public const string MediaMounted = "mounted";
        public const string MediaMountedReadOnly = "mounted_ro";

        public static Java.IO.File ExternalStorageDirectory {
            get {
                var path = System.IO.Path.Combine (AndroidProcess.DataRoot, "sdcard");
                System.IO.Directory.CreateDirectory (path);
                return new Java.IO.File (path);
            }
        }

        /// <summary>
        /// Always mounted here; Android reports the storage's current state.
        /// </summary>
        public static string ExternalStorageState { get { return MediaMounted; } }
    }

    public static class Process
    {
        public static int MyPid ()
        {
            return AndroidProcess.Pid;
        }

        // Only the app's own process may be killed: what it had posted is dropped, its activities go
        // and the device shows the home screen. Its statics stay, as the device's processes share one OS process.
        public static void KillProcess (int pid)
        {
            if (pid != AndroidProcess.Pid)
                return;
            Looper.MainLooper.Remove (null, null);
            Android.App.ActivityStack.Kill ();
        }
    }

    public class PowerManager : Java.Lang.Object
    {
        public class WakeLock : Java.Lang.Object
        {
            public bool IsHeld { get; private set; }
            public void Acquire () { IsHeld = true; }
            public void Release () { IsHeld = false; }
            /// <summary>
            /// Reference counting is ignored, so one Release frees the lock however many Acquire
            /// calls came before, whereas Android's wake locks count by default.
            /// </summary>
            public void SetReferenceCounted (bool value) { }
        }

        public WakeLock NewWakeLock (WakeLockFlags levelAndFlags, string tag)
        {
            return new WakeLock ();
        }
    }

    [Flags]
    public enum WakeLockFlags
    {
        Partial = 1
    }

    public class StatFs : Java.Lang.Object
    {
        readonly System.IO.DriveInfo drive;

        public StatFs (string path)
        {
            drive = new System.IO.DriveInfo (System.IO.Path.GetPathRoot (System.IO.Path.GetFullPath (path)));
        }

        /// <summary>
        /// Fixed at 4096 here; Android gives the file system's own block size.
        /// </summary>
        public int BlockSize { get { return 4096; } }
        public int AvailableBlocks { get { return (int) Math.Min (int.MaxValue, drive.AvailableFreeSpace / 4096); } }
    }
}
