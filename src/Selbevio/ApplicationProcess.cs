using System;
using System.IO;

namespace Selbevio
{
    // The process the app runs in, as the platform describes it.
    public abstract class ApplicationProcess
    {
        protected ApplicationProcess ()
        {
            // Every constructed subclass replaces Current, so the last one built wins.
            Current = this;
        }

        public static ApplicationProcess Current { get; private set; }

        public abstract string ProcessName { get; }
        public abstract long MemoryUsageLimit { get; }
        public abstract long CurrentMemoryUsage { get; }
        public abstract long DeviceTotalMemory { get; }
        protected abstract Stream OpenLogStream ();
    }

    // The battery, as the platform reports it.
    public abstract class PowerImplementationBase
    {
        public bool IsCharging { get; private set; }
        public double BatteryLevel { get; private set; }

        protected void SetBatteryState (bool isCharging, int level, int scale)
        {
            IsCharging = isCharging;
            // The battery level is level divided by scale, e.g. 45 of 100 gives 0.45. A zero scale
            // or negative level reports 1.0 rather than dividing by zero.
            BatteryLevel = scale > 0 && level >= 0 ? (double) level / scale : 1.0;
        }
    }

    // The partner the app is branded for: its product name in the app's messages.
    public static class Partner
    {
        public const string ProductName = "Selbevio";
        public const string WebsiteUrl = "selbevio.example";

        public static string CopyrightMessage {
            // Built on every read from the current UTC year.
            get { return "© " + DateTime.UtcNow.Year + " Selbevio, Inc."; }
        }

        public static string GetBrandedString (string message)
        {
            // Null passes through. Both placeholders are replaced, e.g. "Try [product_name]"
            // becomes "Try Selbevio".
            return message == null ? null : message.Replace ("[product_name]", ProductName).Replace ("[website_url]", WebsiteUrl);
        }
    }
}
