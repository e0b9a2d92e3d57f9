/*
 * Sets up the player side when the service is created. It takes the installed backend, points the
 * audio HTTP proxy at the backend's stream manager and starts the proxy. It also redraws the
 * widget on each backend state change.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Selbevio.Modules;
using Selbevio.Net;
using Selbevio.Player;

namespace Selbevio.Services
{
    // The player's service, in the player process: its binding hands the front end the player's
    // messenger; it serves the player's streams, keeps the widget up to date, and runs the
    // widget's commands.
    [Service (Process = ":remote")]
    public class PlayerService : Service
    {
        AndroidPlayerBackend backend;

        public override void OnCreate ()
        {
            base.OnCreate ();
            // The installed backend must be an AndroidPlayerBackend, or this cast throws.
            backend = (AndroidPlayerBackend) ImplementationContainer<SelbevioPlayerBackend>.Implementation;
            var proxy = AudioStreamHttpProxy.Instance;
            // The proxy gets its stream manager and chunking choice before Start, so it serves
            // streams with these settings from the start.
            proxy.StreamManager = backend.StreamManager;
            proxy.SendChunked = backend.UsesOneStream;
            proxy.Start ();
            backend.StateChanged += UpdateWidget;
            // Drawn once now so the widget shows the current state before any change arrives.
            UpdateWidget ();
        }

        void UpdateWidget ()
        {
            PlayerWidget.UpdatePlayerWidget (this, backend);
        }

        public override StartCommandResult OnStartCommand (Intent intent, StartCommandFlags flags, int startId)
        {
            // A sticky restart can bring a null intent, which is ignored; missing extras read as
            // 0, that is Play with value 0.
            if (intent != null && intent.Action == AndroidSession.ActionPlayerServiceCmd)
                backend.HandleCommand ((PlayerCommand) intent.GetIntExtra ("selbevio.playerservice.command.key", 0),
                    intent.GetIntExtra ("selbevio.playerservice.command.value", 0));
            return StartCommandResult.Sticky;
        }

        public override IBinder OnBind (Intent intent)
        {
            // Every client that binds gets the same messenger binder of the backend.
            return backend.InboundMessenger.Binder;
        }

        public override void OnDestroy ()
        {
            backend.StateChanged -= UpdateWidget;
            // Unsubscribing first means no widget update runs while the proxy stops.
            AudioStreamHttpProxy.Instance.Stop ();
            base.OnDestroy ();
        }
    }
}
