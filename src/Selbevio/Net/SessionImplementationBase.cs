/*
 * Holds one signed-in session for the app. It restores the saved token and user from Settings at
 * start, signs in or starts a session, reloads the user and deauthenticates, and writes the token
 * and the user's JSON back to Settings unless it runs in a background process. A platform subclass
 * supplies the app and device details, the settings store and the optional stores through the
 * abstract and virtual members. InitializeSession must run first, because every other method uses
 * WebService. Status changes go through SetStatus, which raises SessionStatusChanged and then
 * recomputes the connection flags.
 */
using System;
using Hyena;
using Hyena.Json;
using Selbevio.Authentication;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Data.Images;
using Selbevio.Local;
using Selbevio.Net.Secret;

namespace Selbevio.Net
{
    // The signed-in session: the user, the token and the settings it is kept in, the state of the
    // connection, and the parts a platform provides.
    public abstract class SessionImplementationBase
    {
        const string TAG = "Session";
        /// <summary>
        /// These are the Settings keys for the saved token and the user's JSON, and
        /// InitializeSession restores a session only when both are present.
        /// </summary>
        const string ACCESS_TOKEN = "AccessToken";
        const string CURRENT_USER = "CurrentUser";

        /// <summary>
        /// Outside InitializeSession this changes only through SetStatus. InitializeSession sets
        /// Authenticated directly, so restoring a session raises no event.
        /// </summary>
        SessionStatus status = SessionStatus.NotAuthenticated;
        /// <summary>
        /// Both start true, so the service counts as reachable until the platform sets
        /// IsNetworkConnectionAvailable or IsWifiConnectionAvailable.
        /// </summary>
        bool network_available = true, wifi_available = true;

        public event EventHandler<SessionStatusArgs> SessionStatusChanged;
        public event EventHandler<ConnectionStatusArgs> ConnectionStatusChanged;

        public SelbevioService WebService { get; private set; }
        public ImageStore ImageStore { get; private set; }
        public OfflineStore OfflineStore { get; private set; }
        public SubscriptionMonitor SubscriptionMonitor { get; private set; }
        public User CurrentUser { get; private set; }

        public abstract ISettings Settings { get; }
        public abstract string AppId { get; }
        public abstract string AppVersion { get; }
        public virtual string AppBrand { get { return "Selbevio"; } }
        public abstract string SystemModel { get; }
        public abstract string SystemVersion { get; }
        public abstract JsonObject SystemExtendedInfo { get; }
        public abstract SelbevioDeviceType DeviceType { get; }
        public abstract string DeviceId { get; }
        protected abstract string OAuthClientId { get; }
        protected abstract string OAuthClientSecret { get; }
        public virtual bool HasBackgroundProcess { get { return false; } }
        public virtual bool IsInBackgroundProcess { get { return false; } }
        public virtual bool CanSyncWhilePlaying { get { return true; } }

        // Whether the settings of an older version should be migrated when the session starts.
        protected bool ShouldMigrateSettings { get; set; }

        /// <summary>
        /// The order matters. WebService must exist before ConfigureWebService and before
        /// SetCurrentUser, which calls it. The stores are created after the restored user is set. A
        /// restored session reloads the user from the service, while a missing token or user with a
        /// stored email and password leads to a sign-in. A background process does neither.
        /// </summary>
        public virtual void InitializeSession ()
        {
            WebService = new SelbevioService ();
            ConfigureWebService ();
            ImageStore = new ImageStore ();
            var token = Settings.Get<string> (ACCESS_TOKEN);
            var user = Settings.Get<string> (CURRENT_USER);
            if (token != null && user != null) {
                WebService.Token = new OAuthToken (token);
                // The saved string is parsed as JSON into a User, and SetCurrentUser then asks the
                // service for that user's collection keys.
                SetCurrentUser (ModelFactory.FromJson<User> (new Deserializer (user).Deserialize ()));
                status = SessionStatus.Authenticated;
            }
            OfflineStore = CreateOfflineStore ();
            SubscriptionMonitor = CreateSubscriptionMonitor ();
            if (IsAuthenticated && !IsInBackgroundProcess)
                ReloadCurrentUser (null);
            else if (!IsInBackgroundProcess && Settings.Get<string> ("Email") != null && Settings ["Password"] != null)
                SignInWithStoredPassword ();
        }

        // The old app's user: signed in with the email and password it kept.
        void SignInWithStoredPassword ()
        {
            var settings = Settings as Local.Settings;
            // With the app's own Local.Settings the stored password is passed through
            // UnsecureString, and any other ISettings is read as a plain string.
            var password = settings == null ? Settings.Get<string> ("Password") : settings.UnsecureString (Settings ["Password"]);
            // The result is ignored here, because SignIn itself stores the token and the user on
            // success.
            SignIn (Settings.Get<string> ("Email"), password, result => { });
        }

        protected virtual void ConfigureWebService ()
        {
            // For example, AppVersion "3.1" gives a user agent starting "Selbevio/3.1 (", followed
            // by the app id, system model and device type.
            WebService.UserAgent = String.Format ("{0}/{1} ({2}; {3}; {4})", AppBrand, AppVersion, AppId, SystemModel, DeviceType);
        }

        public virtual Collection CreateCollection (User user)
        {
            // SetCurrentUser loads the fetched collection keys into whatever this returns.
            return user.Collection;
        }

        protected virtual OfflineStore CreateOfflineStore ()
        {
            return null;
        }

        protected virtual SubscriptionMonitor CreateSubscriptionMonitor ()
        {
            return new SubscriptionMonitor ();
        }

        public SessionStatus CurrentSessionStatus { get { return status; } }
        public bool IsAuthenticated { get { return status == SessionStatus.Authenticated; } }

        /// <summary>
        /// Nothing happens when the status is unchanged, so repeated calls raise no event. The
        /// handler is copied before the null check, so an unsubscribe between the check and the
        /// call can't leave it null.
        /// </summary>
        void SetStatus (SessionStatus value)
        {
            var previous = status;
            if (previous == value)
                return;
            status = value;
            var handler = SessionStatusChanged;
            if (handler != null)
                handler (this, new SessionStatusArgs (previous, value));
            OnConnectionStatusChanged ();
        }

        void SetCurrentUser (User user)
        {
            CurrentUser = user;
            // Only a foreground process fetches the collection keys. A response without a result
            // is not loaded, so the collection stays as it was.
            if (user != null && !IsInBackgroundProcess)
                WebService.Call ("getCollectionKeys", SelbevioService.Args ("user", user.ObjectKey), o => (JsonObject) o, r => {
                    if (r.Result != null)
                        CreateCollection (user).Load (r.Result);
                });
        }

        // Signs in; the token and the user are kept in the settings for the next start.
        public void SignIn (string email, string password, SelbevioResultCallback<User> callback)
        {
            SetStatus (SessionStatus.Authenticating);
            WebService.Authenticate (email, password, OAuthClientId, OAuthClientSecret, result => {
                if (result.IsSuccess) {
                    Settings ["Email"] = email;
                    // Only the token's access string is saved, and InitializeSession wraps it in a
                    // new OAuthToken on the next start.
                    Settings [ACCESS_TOKEN] = WebService.Token.AccessToken;
                    SaveUser (result.Result);
                    SetCurrentUser (result.Result);
                    SetStatus (SessionStatus.Authenticated);
                } else {
                    // A failed sign-in leaves no token on the service and puts the status back to
                    // NotAuthenticated.
                    WebService.Token = null;
                    SetStatus (SessionStatus.NotAuthenticated);
                }
                // The callback runs after the status change in both outcomes, so it already sees
                // the new status.
                callback (result);
            });
        }

        // Starts a session for a user the service has just registered with their email.
        public void StartSession (string accessToken, User user, string email)
        {
            Settings ["Email"] = email;
            // The token goes on WebService before SetCurrentUser, whose collection request uses
            // the service.
            WebService.Token = new OAuthToken (accessToken);
            Settings [ACCESS_TOKEN] = accessToken;
            SaveUser (user);
            SetCurrentUser (user);
            SetStatus (SessionStatus.Authenticated);
        }

        void SaveUser (User user)
        {
            // A background process never writes the user, so the settings keep whatever the
            // foreground saved.
            if (!IsInBackgroundProcess)
                Settings [CURRENT_USER] = user.Json.ToString ();
        }

        public void ReloadCurrentUser (Action<User> done)
        {
            // The monitor is told before and after the reload. It is null-checked because a
            // subclass's CreateSubscriptionMonitor may return none.
            if (SubscriptionMonitor != null)
                SubscriptionMonitor.OnUserReloading ();
            WebService.Call ("currentUser", null, o => ModelFactory.FromJson<User> (o), result => {
                if (result.Result != null) {
                    SaveUser (result.Result);
                    // SetCurrentUser, and with it the collection-keys request, runs only when the
                    // loaded user is not equal by != to the current one. The JSON is saved either
                    // way.
                    if (CurrentUser != result.Result)
                        SetCurrentUser (result.Result);
                }
                if (SubscriptionMonitor != null)
                    SubscriptionMonitor.OnUserReloaded (CurrentUser);
                // done receives CurrentUser, which is still the previous user when the call
                // returned no result.
                if (done != null)
                    done (CurrentUser);
            });
        }

        // Ends the session. A partial deauthentication (playing elsewhere) keeps the email.
        public void Deauthenticate (DeauthenticationReason reason, bool fullDeauthenticate)
        {
            // When already signed out, this returns before any log entry, settings change or
            // OnDeauthenticated call.
            if (status == SessionStatus.NotAuthenticated)
                return;
            Log.Info (TAG, "Deauthenticating: {0}", reason);
            if (!IsInBackgroundProcess) {
                // The token and the user are always removed here, and the password only on a full
                // deauthentication. Email is never removed by this method.
                Settings.Remove (ACCESS_TOKEN);
                Settings.Remove (CURRENT_USER);
                if (fullDeauthenticate)
                    Settings.Remove ("Password");
            }
            WebService.Token = null;
            // CurrentUser is cleared directly rather than through SetCurrentUser, so no collection
            // request is made.
            CurrentUser = null;
            SetStatus (SessionStatus.NotAuthenticated);
            // Subclasses are called here after the status is already NotAuthenticated and the
            // event has been raised.
            OnDeauthenticated (fullDeauthenticate);
        }

        protected virtual void OnDeauthenticated (bool fullDeauthenticate)
        {
        }

        // Connection

        public bool IsNetworkConnectionAvailable {
            get { return network_available; }
            // Every assignment recomputes the connection flags, even when the value is the same.
            // The event still fires only on an actual change.
            protected set { network_available = value; OnConnectionStatusChanged (); }
        }

        public bool IsWifiConnectionAvailable {
            get { return wifi_available; }
            protected set { wifi_available = value; OnConnectionStatusChanged (); }
        }

        public bool IsManuallyOffline {
            // The value is read from the settings each time, defaults to false and so persists
            // across starts.
            get { return Settings.Get ("ManuallyOffline", false); }
            set { Settings ["ManuallyOffline"] = value; OnConnectionStatusChanged (); }
        }

        public bool IsSelbevioServiceAccessible {
            // Wifi plays no part here: any network is enough unless the user went offline
            // manually.
            get { return network_available && !IsManuallyOffline; }
        }

        public SessionConnectionStatus PreviousConnectionStatus { get; private set; }
        public SessionConnectionStatus CurrentConnectionStatus { get; private set; }
        /// <summary>
        /// This starts at 0, so the first recomputation that sets any flag raises
        /// ConnectionStatusChanged.
        /// </summary>
        ConnectionStatus connection_status;

        protected virtual void OnConnectionStatusChanged ()
        {
            // Both warnings can be set together, and 0 means no warning.
            var warnings = (IsManuallyOffline ? SessionConnectionStatus.WarningManuallyOffline : 0)
                | (network_available ? 0 : SessionConnectionStatus.WarningNoNetwork);
            // The previous and current warnings shift on every call, even when nothing changed, so
            // after two identical calls they are equal.
            PreviousConnectionStatus = CurrentConnectionStatus;
            CurrentConnectionStatus = warnings;
            var previous = connection_status;
            // For example, network up, wifi down, not manually offline and signed in gives
            // NetworkAvailable, ServiceAccessible and Authenticated. Going manually offline then
            // drops ServiceAccessible and Authenticated.
            connection_status = (network_available ? ConnectionStatus.NetworkAvailable : 0)
                | (wifi_available ? ConnectionStatus.WifiAvailable : 0)
                | (IsSelbevioServiceAccessible ? ConnectionStatus.ServiceAccessible : 0)
                | (IsAuthenticated && IsSelbevioServiceAccessible ? ConnectionStatus.Authenticated : 0);
            var handler = ConnectionStatusChanged;
            // Only a change in these flags raises the event. Toggling manual offline while there
            // is no network changes only the warnings, so it raises nothing.
            if (handler != null && previous != connection_status)
                handler (this, new ConnectionStatusArgs (previous, connection_status));
        }
    }
}
