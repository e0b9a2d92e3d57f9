// Stand-in for android.net's connectivity and android.telephony: the device is on Wi-Fi, and on its
// mobile network when Wi-Fi is off and it has a SIM (the DEVICE_SIM setting, "MCCMNC NAME", at boot).
using Android.Runtime;

namespace Android.Net
{
    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1
    }

    public class NetworkInfo : Java.Lang.Object
    {
        internal NetworkInfo (ConnectivityType type)
        {
            Type = type;
        }

        public bool IsAvailable { get { return true; } }
        public ConnectivityType Type { get; private set; }
        public string TypeName { get { return Type == ConnectivityType.Wifi ? "WIFI" : "MOBILE"; } }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        public NetworkInfo ActiveNetworkInfo {
            get {
                if (Kernel.GetDeviceData ("wifi-off") == null)
                    return new NetworkInfo (ConnectivityType.Wifi);
                return Kernel.GetDeviceData ("mobile-up") != null ? new NetworkInfo (ConnectivityType.Mobile) : null;
            }
        }

        // The device's networks change: every process hears it, as Android broadcasts it.
        internal static void Change (string key, bool on)
        {
            Kernel.SetDeviceData (key, on ? (object) true : null);
            Android.App.Application.Context.SendBroadcast (new Android.Content.Intent (ConnectivityAction));
        }
    }
}

namespace Android.Net.Wifi
{
    public class WifiInfo : Java.Lang.Object
    {
        public string SupplicantState { get { return "COMPLETED"; } }
    }

    public class WifiManager : Java.Lang.Object
    {
        public class WifiLock : Java.Lang.Object
        {
            public bool IsHeld { get; private set; }
            public void Acquire () { IsHeld = true; }
            public void Release () { IsHeld = false; }
            public void SetReferenceCounted (bool value) { }
        }

        public WifiInfo ConnectionInfo { get { return new WifiInfo (); } }

        public WifiLock CreateWifiLock (string tag)
        {
            return new WifiLock ();
        }

        // Wi-Fi off: the connection is lost, and a moment later the phone is on its mobile network if it has a SIM.
        public bool SetWifiEnabled (bool enabled)
        {
            ConnectivityManager.Change ("wifi-off", !enabled);
            if (enabled)
                ConnectivityManager.Change ("mobile-up", false);
            else if (Android.Telephony.TelephonyManager.Sim != null)
                AndroidProcess.MainHandler.PostDelayed (() => {
                    if (Kernel.GetDeviceData ("wifi-off") != null)
                        ConnectivityManager.Change ("mobile-up", true);
                }, 1000);
            return true;
        }
    }
}

namespace Android.Telephony
{
    public enum PhoneType
    {
        None = 0,
        Gsm = 1,
        Cdma = 2
    }

    // A GSM phone with the SIM the device setting names (its operator's MCC+MNC and name), else a Wi-Fi-only device.
    public class TelephonyManager : Java.Lang.Object
    {
        internal static string [] Sim {
            get {
                var sim = Kernel.GetDeviceData ("sim") as string;
                return sim == null ? null : sim.Split (new [] { ' ' }, 2);
            }
        }

        public PhoneType PhoneType { get { return Sim == null ? PhoneType.None : PhoneType.Gsm; } }
        public string DeviceId { get { return null; } }
        public string Line1Number { get { return null; } }
        public string SimOperator { get { return Sim == null ? "" : Sim [0]; } }
        public string NetworkOperator { get { return SimOperator; } }
        public string SubscriberId { get { return null; } }
        public string DataState { get { return Kernel.GetDeviceData ("mobile-up") != null ? "Connected" : "Disconnected"; } }
        public string NetworkOperatorName { get { return SimOperatorName; } }
        public string SimOperatorName { get { return Sim == null || Sim.Length < 2 ? "" : Sim [1]; } }
    }
}

namespace Android.Provider
{
    public static class MediaStore
    {
        public const string IntentActionMediaPlayFromSearch = "android.media.action.MEDIA_PLAY_FROM_SEARCH";
    }

    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            // The device's own id, kept in its data folder.
            public static string GetString (Android.Content.ContentResolver resolver, string name)
            {
                var path = System.IO.Path.Combine (Android.Runtime.AndroidProcess.DataRoot, name);
                lock (typeof (System.AppContext)) {
                    if (!System.IO.File.Exists (path))
                        System.IO.File.WriteAllText (path, System.Guid.NewGuid ().ToString ("N").Substring (0, 16));
                    return System.IO.File.ReadAllText (path);
                }
            }
        }
    }
}
