// Part of the Android stand-in: the system services the app asks for by name.
using System;
using Android.App;
using Android.Content;

namespace Android.Runtime
{
    /// <summary>
    /// Only these ten names give a manager, each call a new one; any other name, such as the
    /// location service, gives null here, where Android returns that service's manager.
    /// </summary>
    static class SystemServices
    {
        public static Java.Lang.Object Create (string name)
        {
            switch (name) {
            case Context.ActivityService: return new ActivityManager ();
            case Context.AudioService: return new Android.Media.AudioManager ();
            case Context.ConnectivityService: return new Android.Net.ConnectivityManager ();
            case Context.InputMethodService: return new Android.Views.InputMethods.InputMethodManager ();
            case Context.NotificationService: return new NotificationManager ();
            case Context.PowerService: return new Android.OS.PowerManager ();
            case Context.SearchService: return new SearchManager ();
            case Context.TelephonyService: return new Android.Telephony.TelephonyManager ();
            case Context.WifiService: return new Android.Net.Wifi.WifiManager ();
            case Context.WindowService: return new Android.Views.WindowManager ();
            default: return null;
            }
        }
    }
}
