/*
 * Answers playback capability questions about the current device from its Build properties and
 * platform API level. Build strings are read fresh on each call through safe_clean_property, which
 * lowercases and trims them and returns an empty string if reading fails. The checks therefore
 * compare against lowercase literals and a property read never throws. The answers build on each
 * other: DeviceCannotSeekPastBuffer returns true whenever DeviceRequiresChunkedEncoding does, and
 * several flags share the private model checks at the end.
 */
using System;

using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.IO;
using Java.Nio;

namespace Selbevio.Util
{
    /// <summary>
    /// Provides helpful information about the device we're running on.
    /// </summary>
    class DeviceHelper
    {
        /// <summary>
        /// These are API levels, compared numerically against Build.VERSION.SdkInt.
        /// </summary>
        const int SDK_VERSION_FROYO = 8;
        const int SDK_VERSION_GINGERBREAD = 9;
        const int SDK_VERSION_JELLYBEAN = 16;

        /// <summary>
        /// A null from the getter also lands in the catch, because the call on it throws, so every
        /// wrapped property yields a lowercase trimmed string.
        /// </summary>
        static Func<Func<string>, string> safe_clean_property = new Func<Func<string>, string>(x => {
            try {
                return x().ToLowerInvariant().Trim();
            } catch(Exception) {
                return "";
            }
        });

        static Func<string> get_device           = () => Build.Device;
        static Func<string> get_model            = () => Build.Model;
        static Func<string> get_product          = () => Build.Product;
        static Func<string> get_release          = () => Build.VERSION.Release;
        static Func<string> get_codename         = () => Build.VERSION.Codename;
        static Func<string> get_finger_print     = () => Build.Fingerprint;
        static Func<string> get_incremental      = () => Build.VERSION.Incremental;

        static Func<string> device               = () => safe_clean_property(get_device);
        static Func<string> model                = () => safe_clean_property(get_model);
        static Func<string> product              = () => safe_clean_property(get_product);
        static Func<string> version_release      = () => safe_clean_property(get_release);
        static Func<string> version_codename     = () => safe_clean_property(get_codename);
        static Func<string> version_finger_print = () => safe_clean_property(get_finger_print);
        static Func<string> version_incremental  = () => safe_clean_property(get_incremental);


        // The nexusplayer user agent needs octet content-type headers on
        // http requests, otherwise MediaPlayer gets confused
        public static bool UserAgentRequiresOctetContentType (string userAgent)
        {
            // This is a case-sensitive substring test on the raw agent string, unlike the
            // lowercased Build checks; a null agent throws.
            return userAgent.Contains("NexPlayer");
        }

        public static bool DeviceRequiresChunkedEncoding {
            get {
                // Checks run in order: the named device groups, then product names, then model
                // names, then the API level. On API 16 or later every device answers true.
                var p = product ();
                var m = model ();

                // some devices just need it...
                if (IsKindleFire || IsKoboVox || IsEvo3D) {
                    return true;
                }

                switch (p) {
                    case "htc_ruby":
                    case "htc_vigor":
                    case "htc_holiday":
                    case "htc_saga":
                    case "htc_vivo":
                    case "endeavoru":
                        return true;
                }

                switch (m) {
                    case "adr6350":
                    case "desire hd":
                    case "htc desire hd a9191":
                    case "htc glacier":
                    case "htc sensation 4g":
                        return true;
                }

                if (Build.VERSION.SdkInt >= (BuildVersionCodes)SDK_VERSION_JELLYBEAN)
                    return true;

                return false;
            }
        }

        public static bool DeviceCanSeek {
            get {
                // Returns false for the two model groups; every other device is treated as able to
                // seek.
                return !IsKoboVox && !IsMotorolaAtrix;
            }
        }

        public static bool DeviceCannotSeekPastBuffer {
            get {
                var d = device();
                var p = product();
                // A stored user agent setting is also consulted; if it contains the player name
                // checked below, the result is true.
                var embedded_useragent = Session.Settings.Get<string>("background.useragent", null);

                if ((int)Build.VERSION.SdkInt < SDK_VERSION_FROYO)
                    return true;

                // As a result, every device that needs chunked encoding, including all devices on
                // API 16 and later, is also treated as unable to seek past the buffer.
                if (DeviceRequiresChunkedEncoding)
                    return true;

                if (!String.IsNullOrEmpty(embedded_useragent) && embedded_useragent.Contains("NexPlayer"))
                    return true;

                // Both the device string and the product string must match.
                if (d == "thunderc" && p == "lge")
                    return true;

                if (p == "lge_hazel")
                    return true;

                if (p == "sgh-t959p")
                    return true;

                return false;
            }
        }

        public static bool DeviceSupportsSyncWhilePlaying {
            get {
                return (int)Build.VERSION.SdkInt >= SDK_VERSION_GINGERBREAD;
            }
        }

        /// <summary>
        /// Returns 1 below API 8 and on the listed devices; every other device gets 2.
        /// </summary>
        public static int AvailableMediaPlayers {
            get {
                var m = model ();
                var d = device ();

                if ((int)Build.VERSION.SdkInt < SDK_VERSION_FROYO)
                    return 1;

                if (IsMotorolaAtrix) // this device is always in error when starting the 2nd MediaPlayer
                    return 1;

                // hack for daytona, model manufacturing was wrong,
                // found a way to figure out this is the X2
                if (d == "daytona" && m == "droid x2")
                    return 1;

                // the next media player sometimes errors on this device
                if (d == "lgp970")
                    return 1;

                return 2;
            }
        }

        static bool IsKoboVox {
            get {
                var model   = DeviceHelper.model ();
                var product = DeviceHelper.product ();
                // Matches the model "vox", or the model "k080" only when the product begins with
                // "pegasus".
                return model == "vox" || (model == "k080" && product.StartsWith("pegasus"));
            }
        }

        static bool IsKindleFire {
            get {
                // These are substring checks on the lowercased value, so any model or product
                // containing the fragment matches.
                return model().Contains("kindle");
            }
        }

        static bool IsMotorolaAtrix {
            get {
                return model().Contains("mb860");
            }
        }

        static bool IsEvo3D {
            get {
                return product().Contains("htc_shooter");
            }
        }
    }
}
