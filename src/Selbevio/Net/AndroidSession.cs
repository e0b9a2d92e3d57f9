/*
 * Provides the Android session: it describes the app and device to the web service, picks a stable
 * device ID, tracks network connectivity and sends session events to the rest of the app as
 * package-scoped broadcasts. The constructor creates the settings store before anything else,
 * because choosing the device ID may read and write it. InitializeSession then extends the user
 * agent and starts connectivity monitoring, so the network flags change only after it has run. The
 * same class runs in the player-service process, where the collection, offline store and
 * subscription monitor factories return null.
 */
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Telephony;
using Java.Util;
using System;
using System.Text;
using Hyena;
using Hyena.Json;
using Selbevio;
using Selbevio.Data;
using Selbevio.Local;
using Selbevio.Net.Secret;
using Selbevio.Util;

namespace Selbevio.Net
{
    internal class AndroidSession : SessionImplementationBase
    {
        const string TAG = "AndroidSession";
        const string SETTINGS_DEVICEID = "generated_deviceid";

        /// <summary>
        /// Created in the constructor but registered for broadcasts only in
        /// StartConnectionMonitoring, so it receives nothing before InitializeSession runs.
        /// </summary>
        private ConnectionChangeReceiver change_receiver;
        private readonly Context context;
        private readonly string device_id;
        private ISettings settings;
        private ConnectivityManager connectivity_manager;

        /// <summary>
        /// Every action name below starts with the package name, so a package "a.b" gives actions
        /// such as "a.b.session.FullDeauth".
        /// </summary>
        private static string ActionBase { get { return Application.Instance.PackageName; } }
        public static string ActionFullDeauth { get { return ActionBase + ".session.FullDeauth"; } }
        public static string ActionPartialDeauth { get { return ActionBase + ".session.PartialDeauth"; } }
        public static string ActionManuallyOffline { get { return ActionBase + ".settings.manuallyOffline"; } }
        public static string ActionPlayerServiceCmd { get { return ActionBase + ".playerservice.command"; } }
        public static string ActionFinishActivity { get { return ActionBase + ".session.FinishActivity"; } }
        public static string ActionSaveSetting { get { return ActionBase + ".settings.save"; } }
        public static string ActionPlayingElsewhere { get { return ActionBase + ".session.PlayingElsewhere"; } }

        private readonly byte [] encrypted_secret = new byte [32];

        public AndroidSession (Context context) : base ()
        {
            this.context = context;
            // Must be assigned before GetDeviceId runs, since its last fallback looks up and
            // stores a generated ID through Settings.
            settings = new AndroidSettings (context, IsInBackgroundProcess);

            this.device_id = GetDeviceId ();

            change_receiver = new ConnectionChangeReceiver (this);

            // Only the foreground process listens for save-setting broadcasts. The registration
            // passes the package's SAVE_SETTING permission, so Android delivers only broadcasts
            // whose sender holds that permission.
            if (!IsInBackgroundProcess) {
                SaveSettingReceiver receiver = new SaveSettingReceiver (this);
                IntentFilter filter = new IntentFilter (ActionSaveSetting);
                Application.Instance.RegisterReceiver (receiver, filter, ActionBase + ".permission.SAVE_SETTING", null);
            }

            ShouldMigrateSettings = false;
        }

        public override void InitializeSession () {
            base.InitializeSession ();

            // Each Build field is appended only when valid_property accepts it, so a field that is
            // missing, empty, "unknown" or throws is left out instead of being sent blank.
            StringBuilder user_agent_extra = new StringBuilder ();
            user_agent_extra.AppendFormat ("; Android/{0}", SystemVersion);

            if (valid_property (()=>{return Build.Manufacturer;}))
                user_agent_extra.AppendFormat ("; DM={0}", Build.Manufacturer);
            if (valid_property (()=>{return Build.Model;}))
                user_agent_extra.AppendFormat ("; DN={0}", Build.Model);
            if (valid_property (()=>{return Build.Brand;}))
                user_agent_extra.AppendFormat ("; DC={0}", Build.Brand);
            if (valid_property (()=>{return Build.Fingerprint;}))
                user_agent_extra.AppendFormat ("; DF={0}", Build.Fingerprint);
            if (valid_property (()=>{return Build.Hardware;}))
                user_agent_extra.AppendFormat ("; DH={0}", Build.Hardware);

            // The device suffix goes after the base user agent, and nothing is added when no web
            // service exists.
            if (WebService != null)
                WebService.UserAgent = WebService.UserAgent + user_agent_extra;

            StartConnectionMonitoring ();
        }

        protected override void ConfigureWebService ()
        {
            base.ConfigureWebService ();
            Locale l = Locale.Default;
            string accept_language = l.Language;
            string country = l.Country;
            // The locale language and country become one value: language "fr" with country "CA"
            // gives "fr_CA". A country that is empty or not exactly two letters gives just "fr",
            // and an empty language gives "en" whatever the country is.
            if (String.IsNullOrEmpty (accept_language))
                accept_language = "en";
            else if (!String.IsNullOrEmpty (country) && country.Length == 2)
                accept_language = String.Format ("{0}_{1}", accept_language, country);
            WebService.AcceptLanguage = accept_language;
        }

        public override string AppId {
            get {
                return "Android";
            }
        }

        public override string AppVersion {
            get {
                return Application.Instance.AppVersion;
            }
        }

        public override string AppBrand {
            get {
                // Two specific package names map to fixed brand strings, and every other package
                // falls back to the base brand.
                string package_name = Application.Instance.PackageName;
                if (package_name == "com.selbevio.android.amz")
                    return "Amazon";
                else if (package_name == "com.selbevio.android.vzw")
                    return "Verizon";

                return base.AppBrand;
            }
        }

        public override string SystemModel {
            get {
                // Returns "Unknown!" whenever valid_property rejects the model, including when
                // reading it throws.
                return valid_property (()=>{return Build.Model;}) ? Build.Model : "Unknown!";
            }
        }

        public override string SystemVersion {
            get {
                return Build.VERSION.Release;
            }
        }

        public override JsonObject SystemExtendedInfo {
            get {
                // Only keys whose Build value passes valid_property are added, so the object can
                // come back empty apart from the user agent entry.
                JsonObject json = new JsonObject ();
                if (valid_property (()=>{return Build.Manufacturer;}))
                    json.Add ("manufacturer", Build.Manufacturer);
                if (valid_property (()=>{return Build.Display;}))
                    json.Add ("display", Build.Display);
                if (valid_property (()=>{return Build.Product;}))
                    json.Add ("product", Build.Product);
                if (valid_property (()=>{return Build.Device;}))
                    json.Add ("device", Build.Device);
                if (valid_property (()=>{return Build.Brand;}))
                    json.Add ("brand", Build.Brand);
                if (valid_property (()=>{return Build.Fingerprint;}))
                    json.Add ("fingerprint", Build.Fingerprint);
                if (valid_property (()=>{return Build.Hardware;}))
                    json.Add ("hardware", Build.Hardware);

                // If this is an update from another Selbevio app, send through the user agent sent by the original app
                string user_agent = Session.Settings.Get<string> ("background.useragent", null);
                if (!String.IsNullOrEmpty (user_agent))
                    json.Add ("useragent", user_agent);

                return json;
            }
        }

        public override SelbevioDeviceType DeviceType {
            get {
                return SelbevioDeviceType.AndroidTablet;
            }
        }

        public override string DeviceId {
            get {
                return device_id;
            }
        }

        protected override string OAuthClientId {
            get {
                return "YOUR_OAUTH_CLIENT_ID";
            }
        }

        protected override string OAuthClientSecret {
            get {
                byte [] secret_data = CryptoHelper.Decrypt (CryptoHelper.AES_KEY, this.encrypted_secret);
                return (new UTF8Encoding ()).GetString (secret_data);
            }
        }

        public override bool HasBackgroundProcess {
            get {
                return true;
            }
        }

        public override bool IsInBackgroundProcess {
            get {
                return Application.Instance.IsPlayerService;
            }
        }

        public override ISettings Settings {
            get {
                return settings;
            }
        }

        /// <summary>
        /// Tries each source in turn and moves to the next only when the previous one gave nothing
        /// usable: the secure ANDROID_ID setting, then the telephony device ID, then an ID saved by
        /// an earlier run, and last a new GUID. The GUID is stored under generated_deviceid, so
        /// later launches on the same device reuse it.
        /// </summary>
        private string GetDeviceId ()
        {
            string device_id = Android.Provider.Settings.Secure.GetString (this.context.ContentResolver, Android.Provider.Settings.Secure.AndroidId);
            // An empty ID is rejected, and so is one matching either of two fixed values that the
            // code logs as non-unique.
            if (String.IsNullOrEmpty (device_id) || device_id.Equals ("android_id", StringComparison.OrdinalIgnoreCase) || device_id.Equals ("9774d56d682e549c", StringComparison.OrdinalIgnoreCase)) {
                Log.Warning (TAG, "found null or bogus non-unique DeviceId");
                TelephonyManager tm = this.context.GetSystemService (Context.TelephonyService) as TelephonyManager;
                if (tm != null)
                    device_id = tm.DeviceId;
                if (!String.IsNullOrEmpty (device_id)) {
                    Log.Warning (TAG, "using IMEI as DeviceId: " + device_id);
                } else {
                    object id_setting;
                    // The saved value is used only when it is a non-empty string. Any other value
                    // falls through to a new GUID, which overwrites it.
                    if (Settings.TryGetValue<object> (SETTINGS_DEVICEID, out id_setting) && !String.IsNullOrEmpty (id_setting as string)) {
                        device_id = id_setting as string;
                        Log.Warning (TAG, "using saved DeviceId: " + device_id);
                    } else {
                        device_id = Guid.NewGuid ().ToString ();
                        Log.Warning (TAG, "no IMEI found, generating random DeviceId: " + device_id);
                        Settings [SETTINGS_DEVICEID] = device_id;
                    }
                }
            }
            return device_id;
        }

        /// <summary>
        /// Snapshot taken at the last UpdateNetworkStatus, and null when Android reports no active
        /// network.
        /// </summary>
        public NetworkInfo NetworkInfo { get; private set; }

        private void StartConnectionMonitoring ()
        {
            // Must be assigned before UpdateNetworkStatus, which dereferences it without a null
            // check.
            connectivity_manager = (ConnectivityManager)context.GetSystemService (Context.ConnectivityService);
            IntentFilter intent_filter = new IntentFilter (ConnectivityManager.ConnectivityAction);
            // ACTION_BACKGROUND_DATA_SETTING_CHANGED is an undocumented constant in the SDK
            intent_filter.AddAction ("android.net.conn.BACKGROUND_DATA_SETTING_CHANGED");
            // The current state is read before the receiver is registered, so the flags are
            // correct even if no connectivity broadcast ever arrives.
            UpdateNetworkStatus ();
            Application.Instance.RegisterReceiver (change_receiver, intent_filter);
        }

        /// <summary>
        /// Both flags come from the active network only. Available mobile data gives network true
        /// and Wi-Fi false, an available Wi-Fi network gives both true, and no active or an
        /// unavailable network gives both false.
        /// </summary>
        protected void UpdateNetworkStatus ()
        {
            NetworkInfo = connectivity_manager.ActiveNetworkInfo;
            if (NetworkInfo != null && NetworkInfo.IsAvailable) {
                Log.Info (TAG, "Network available: {0}", NetworkInfo.TypeName);
                IsNetworkConnectionAvailable = true;
                IsWifiConnectionAvailable = NetworkInfo.Type == ConnectivityType.Wifi;
            } else {
                Log.Info (TAG, "Network unavailable");
                IsNetworkConnectionAvailable = false;
                IsWifiConnectionAvailable = false;
            }
        }

        /// <summary>
        /// Holds the session so it can refresh its status. OnReceive acts only on the
        /// connectivity-change action and ignores the other action in the filter.
        /// </summary>
        class ConnectionChangeReceiver : BroadcastReceiver
        {
            private AndroidSession android_session;

            public ConnectionChangeReceiver (AndroidSession androidSession) : base ()
            {
                android_session = androidSession;
            }

            public override void OnReceive (Context context, Intent intent)
            {
                if (intent.Action == ConnectivityManager.ConnectivityAction) {
                    android_session.UpdateNetworkStatus ();
                }
            }
        }

        /// <summary>
        /// Lets another component write a setting through a broadcast. Both extras must be present,
        /// otherwise the intent is ignored, and the value is always stored as a string.
        /// </summary>
        class SaveSettingReceiver : BroadcastReceiver
        {
            private AndroidSession android_session;

            public SaveSettingReceiver (AndroidSession androidSession) : base ()
            {
                android_session = androidSession;
            }

            public override void OnReceive (Context context, Intent intent)
            {
                if (intent.Action == ActionSaveSetting) {
                    if (intent.HasExtra ("settingName") && intent.HasExtra ("settingValue")) {
                        android_session.Settings [intent.GetStringExtra ("settingName")] = intent.GetStringExtra ("settingValue");
                    }
                }
            }
        }

        public override bool CanSyncWhilePlaying {
            get {
                return DeviceHelper.DeviceSupportsSyncWhilePlaying;
            }
        }

        public override Selbevio.Data.Collection CreateCollection (Selbevio.Data.User user)
        {
            // In the background process no collection is created and callers get null.
            if (IsInBackgroundProcess)
                return null;
            return base.CreateCollection (user);
        }

        protected override OfflineStore CreateOfflineStore ()
        {
            if (IsInBackgroundProcess)
                return null;
            else
                return new AndroidOfflineStore ();
        }

        protected override SubscriptionMonitor CreateSubscriptionMonitor ()
        {
            if (IsInBackgroundProcess)
                return null;
            else
                return base.CreateSubscriptionMonitor ();
        }

        protected override void OnDeauthenticated (bool fullDeauthenticate)
        {
            // With no context nothing is broadcast. Otherwise the flag chooses between the full
            // and partial deauth actions.
            if (context == null)
                return;
            string intent_action = fullDeauthenticate ? ActionFullDeauth : ActionPartialDeauth;
            context.SendBroadcast (new Intent (intent_action));
        }

        protected override void OnConnectionStatusChanged ()
        {
            base.OnConnectionStatusChanged ();
            // The flag test fires only on the transition into manually offline: the bit is clear
            // in the previous status and set in the current one. Later status changes while the
            // bit stays set send nothing more.
            if (context != null && (PreviousConnectionStatus & SessionConnectionStatus.WarningManuallyOffline) == 0 &&
                (CurrentConnectionStatus & SessionConnectionStatus.WarningManuallyOffline) != 0)
                context.SendBroadcast (new Intent (ActionManuallyOffline));
        }

        /// <summary>
        /// Accepts a property only if reading it does not throw and gives a value that is non-null,
        /// non-empty and not exactly "unknown". The comparison is case-sensitive, so "Unknown"
        /// passes and "unknown" fails.
        /// </summary>
        static Func<Func<string>, bool> valid_property = (Func<string> x) => {
            string unknown = "unknown";
            try {
                string v = x();
                return !String.IsNullOrEmpty(v) && v != unknown;
            }
            catch (Exception) {
                return false;
            }
        };
    }
}
