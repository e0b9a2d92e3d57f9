/*
 * Forwards every session call and event to one installed SessionImplementationBase. Setting
 * Implementation stores it and immediately calls InitializeSession on it. Most members dereference
 * the implementation directly, so it must be set before they are used. Only OfflineStore,
 * CurrentUser, IsAuthenticated and the getter of UseDevServer answer when it is unset. The named
 * settings read stored values with defaults through the implementation's ISettings.
 */
using System;
using Selbevio.Data;
using Selbevio.Data.Images;
using Selbevio.Local;
using Selbevio.Net;
using Selbevio.Net.Secret;

namespace Selbevio
{
    // The static face of the session the platform installs (Session.Implementation).
    public static class Session
    {
        static SessionImplementationBase implementation;

        public static SessionImplementationBase Implementation {
            get { return implementation; }
            set {
                implementation = value;
                // Initialization runs after the field is assigned, so code it triggers already
                // sees the new implementation through Session.
                value.InitializeSession ();
            }
        }

        public static event EventHandler<SessionStatusArgs> SessionStatusChanged {
            // Subscriptions go to the implementation present at the time; subscribing before one
            // is set throws.
            add { implementation.SessionStatusChanged += value; }
            remove { implementation.SessionStatusChanged -= value; }
        }

        public static event EventHandler<ConnectionStatusArgs> ConnectionStatusChanged {
            add { implementation.ConnectionStatusChanged += value; }
            remove { implementation.ConnectionStatusChanged -= value; }
        }

        public static SelbevioService WebService { get { return implementation.WebService; } }
        public static ISettings Settings { get { return implementation.Settings; } }
        public static ImageStore ImageStore { get { return implementation.ImageStore; } }
        /// <summary>
        /// Null when no implementation is installed, so callers such as the master service can test
        /// it before setting up sync.
        /// </summary>
        public static OfflineStore OfflineStore { get { return implementation == null ? null : implementation.OfflineStore; } }
        public static SubscriptionMonitor SubscriptionMonitor { get { return implementation.SubscriptionMonitor; } }
        public static User CurrentUser { get { return implementation == null ? null : implementation.CurrentUser; } }
        public static SessionStatus CurrentSessionStatus { get { return implementation.CurrentSessionStatus; } }
        /// <summary>
        /// False with no implementation, rather than throwing.
        /// </summary>
        public static bool IsAuthenticated { get { return implementation != null && implementation.IsAuthenticated; } }
        public static bool IsInBackgroundProcess { get { return implementation.IsInBackgroundProcess; } }
        public static bool IsSelbevioServiceAccessible { get { return implementation.IsSelbevioServiceAccessible; } }
        public static bool IsWifiConnectionAvailable { get { return implementation.IsWifiConnectionAvailable; } }
        public static SessionConnectionStatus CurrentConnectionStatus { get { return implementation.CurrentConnectionStatus; } }
        public static string DeviceId { get { return implementation.DeviceId; } }

        public static bool IsManuallyOffline {
            get { return implementation.IsManuallyOffline; }
            set { implementation.IsManuallyOffline = value; }
        }

        public static void SignIn (string email, string password, SelbevioResultCallback<User> callback)
        {
            implementation.SignIn (email, password, callback);
        }

        public static void StartSession (string accessToken, User user, string email)
        {
            implementation.StartSession (accessToken, user, email);
        }

        public static void ReloadCurrentUser (Action<User> done)
        {
            implementation.ReloadCurrentUser (done);
        }

        public static void Deauthenticate (DeauthenticationReason reason, bool fullDeauthenticate)
        {
            implementation.Deauthenticate (reason, fullDeauthenticate);
        }

        // Settings of the session

        public static string Email {
            // Null when no email has been stored, as far as the settings' Get returns the type's
            // default.
            get { return Settings.Get<string> ("Email"); }
        }

        public static bool UseDevServer {
            // Reads false with no implementation, so code running before setup uses the default
            // server.
            get { return implementation != null && Settings.Get ("UseDevServer", false); }
            set { Settings ["UseDevServer"] = value; }
        }

        public static bool AcceptedEula {
            get { return Settings.Get ("AcceptedEula", false); }
            set { Settings ["AcceptedEula"] = value; }
        }

        public static HighQualityStreamSetting EnableHighQualityStreams {
            // Defaults to Wifi when unset.
            get { return Settings.Get ("EnableHighQualityStreams", HighQualityStreamSetting.Wifi); }
            set { Settings ["EnableHighQualityStreams"] = value; }
        }

        public static AutoSyncSetting EnableAutoSyncing {
            // Defaults to Wifi when unset.
            get { return Settings.Get ("EnableAutoSyncing", AutoSyncSetting.Wifi); }
            set { Settings ["EnableAutoSyncing"] = value; }
        }
    }

    public enum DeauthenticationReason
    {
        UserRequested,
        BadToken,
        BadApplication,
        PlayingElsewhere
    }

    // When tracks stream in high quality. The older names are those the old app's settings migrate from.
    public enum HighQualityStreamSetting
    {
        Off = 0,
        Network = 1,
        Wifi = 2,
        /// <summary>
        /// Each alias shares its value with a current name, so a stored 2 reads as Wifi whether it
        /// was saved as Full or as Wifi.
        /// </summary>
        Disabled = Off,
        Albums = Network,
        Full = Wifi
    }

    // When synced sources are synced without asking. The older names are those the old app's settings migrate from.
    public enum AutoSyncSetting
    {
        Off = 0,
        Network = 1,
        Wifi = 2,
        /// <summary>
        /// As above, Playlists and Wifi are both 2, and a stored old value maps to the current name
        /// with the same number.
        /// </summary>
        Disabled = Off,
        Albums = Network,
        Playlists = Wifi
    }
}
