/*
 * The service's lifetime spans its sync plugins and its subscriptions. It adds the sync plugin
 * only if an offline store exists when the service is created, and forwards session events to it.
 * It registers one receiver for two broadcasts: playing elsewhere and full deauthentication.
 * OnDestroy undoes each of these steps and clears Instance.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Selbevio.Net;
using Selbevio.Net.Secret;
using Selbevio.UI;
using Selbevio.UI.Views;

namespace Selbevio.Services
{
    // The app's long-lived service in its main process: it hosts the plugin services (sync) and hands
    // them commands, session changes and the app's foreground state; on each command and connection
    // change it syncs what auto sync allows; it ends the session when the player reports playing
    // elsewhere, and shows the intro once a session has ended for good.
    [Service]
    public class SelbevioMasterService : Service
    {
        /// <summary>
        /// Holds only a SyncService, and only when an offline store existed at creation.
        /// </summary>
        readonly List<ISelbevioPluginService> plugins = new List<ISelbevioPluginService> ();
        SessionReceiver receiver;

        public static SelbevioMasterService Instance { get; private set; }

        public override void OnCreate ()
        {
            base.OnCreate ();
            // Set on creation and cleared on destroy, so callers must expect null when the service
            // is not running.
            Instance = this;
            // Without an offline store no plugin is added, and every forwarding loop below does
            // nothing.
            if (Session.OfflineStore != null)
                plugins.Add (new SyncService (this));
            Session.SessionStatusChanged += OnSessionStatusChanged;
            Session.ConnectionStatusChanged += OnConnectionStatusChanged;
            receiver = new SessionReceiver ();
            var filter = new IntentFilter (AndroidSession.ActionPlayingElsewhere);
            filter.AddAction (AndroidSession.ActionFullDeauth);
            // The filter takes exactly these two actions, which is what lets the receiver treat
            // anything other than playing elsewhere as full deauthentication.
            RegisterReceiver (receiver, filter);
        }

        public override StartCommandResult OnStartCommand (Intent intent, StartCommandFlags flags, int startId)
        {
            foreach (var plugin in plugins)
                plugin.HandleCommand (intent, startId);
            // Runs after the plugins have handled the command, on every start, even one with no
            // plugins.
            AutoSync ();
            // Sticky asks Android to recreate the service after it is killed, so sync and the
            // receiver come back.
            return StartCommandResult.Sticky;
        }

        void OnConnectionStatusChanged (object sender, ConnectionStatusArgs args)
        {
            AutoSync ();
        }

        static void AutoSync ()
        {
            // Does nothing when there is no offline store, for example before a session exists.
            if (Session.OfflineStore != null)
                Session.OfflineStore.SyncCoordinator.AutoSync ();
        }

        public void OnForegroundStateChanged (bool isForeground)
        {
            foreach (var plugin in plugins)
                plugin.OnForegroundStateChanged (isForeground);
        }

        void OnSessionStatusChanged (object sender, SessionStatusArgs args)
        {
            foreach (var plugin in plugins)
                plugin.OnSessionStatusChanged (sender, args);
        }

        public override IBinder OnBind (Intent intent)
        {
            // Returning null means clients cannot bind; the service is only started.
            return null;
        }

        public override void OnDestroy ()
        {
            // Unsubscribing first keeps events from reaching plugins that are being destroyed.
            Session.SessionStatusChanged -= OnSessionStatusChanged;
            Session.ConnectionStatusChanged -= OnConnectionStatusChanged;
            UnregisterReceiver (receiver);
            foreach (var plugin in plugins)
                plugin.OnDestroy ();
            plugins.Clear ();
            Instance = null;
            base.OnDestroy ();
        }

        class SessionReceiver : BroadcastReceiver
        {
            public override void OnReceive (Context context, Intent intent)
            {
                // Playing elsewhere ends the session without full deauthentication; the other
                // registered action opens the intro view with clear_top set.
                if (intent.Action == AndroidSession.ActionPlayingElsewhere)
                    Session.Deauthenticate (DeauthenticationReason.PlayingElsewhere, false);
                else
                    NavigationManager.Navigate (typeof (IIntroView), new Dictionary<string, string> { { "clear_top", "true" } });
            }
        }
    }
}
