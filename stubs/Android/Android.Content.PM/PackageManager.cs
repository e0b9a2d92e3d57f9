// Stand-in for android.content.pm: the app's own package, as its manifest describes it.
using System;

namespace Android.Content.PM
{
    public enum LaunchMode
    {
        SingleTop = 1,
    }

    [Flags]
    public enum ConfigChanges
    {
        Keyboard = 0x10,
        KeyboardHidden = 0x20,
        Orientation = 0x80,
        ScreenSize = 0x400,
        FontScale = 0x40000000,
        SmallestScreenSize = 0x800
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
    }

    public class PackageManager : Java.Lang.Object
    {
        public class NameNotFoundException : Android.Util.AndroidException
        {
        }

        public PackageInfo GetPackageInfo (string packageName, int flags)
        {
            if (packageName != Android.Runtime.AndroidProcess.PackageName)
                throw new NameNotFoundException ();
            return new PackageInfo {
                VersionName = Android.Runtime.AndroidProcess.VersionName,
                VersionCode = Android.Runtime.AndroidProcess.VersionCode
            };
        }

        /// <summary>
        /// Any package name gives the app's own launch intent; Android returns null for a package
        /// it cannot launch.
        /// </summary>
        public Intent GetLaunchIntentForPackage (string packageName)
        {
            return Android.Runtime.AndroidProcess.LaunchIntent ();
        }
    }
}
