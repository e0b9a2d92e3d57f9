// Stand-in for android.net's connectivity: the device is on Wi-Fi.
namespace Android.Net
{
    public enum ConnectivityType
    {
        Mobile = 0,
        Wifi = 1
    }

    public class NetworkInfo : Java.Lang.Object
    {
        public bool IsAvailable { get { return true; } }
        public bool IsConnected { get { return true; } }
        public ConnectivityType Type { get { return ConnectivityType.Wifi; } }
        public string TypeName { get { return "WIFI"; } }
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        public const string ConnectivityAction = "android.net.conn.CONNECTIVITY_CHANGE";

        public NetworkInfo ActiveNetworkInfo { get { return new NetworkInfo (); } }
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

        public bool SetWifiEnabled (bool enabled)
        {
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

    // No SIM: a Wi-Fi-only device.
    public class TelephonyManager : Java.Lang.Object
    {
        public PhoneType PhoneType { get { return PhoneType.None; } }
        public string DeviceId { get { return null; } }
        public string Line1Number { get { return null; } }
        public string SimOperator { get { return ""; } }
        public string NetworkOperator { get { return ""; } }
        public string SubscriberId { get { return null; } }
        public string DataState { get { return "Disconnected"; } }
        public string NetworkOperatorName { get { return ""; } }
        public string SimOperatorName { get { return ""; } }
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
