/*
 * Shows playback errors to the user and forwards setting changes for a player whose playback runs
 * in a separate Android service reached over a message bus. The constructor subscribes to settings
 * changes and asks to bind to the player service, which happens only while the session is
 * authenticated; every session status change tries the bind again. When the service connects, the
 * nested connection object adds an outbound messenger and sends a hello carrying the frontend's
 * inbound messenger, so the service can reply. A disconnect clears the outbound connections and
 * the bound flag, and Close unbinds only when bound.
 */
using System;

using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;

using Vernacular;

using Selbevio.Data.Models;
using Selbevio.Ipc;
using Selbevio.Util;

namespace Selbevio.Player
{
    public class AndroidPlayerFrontend : BaseSelbevioPlayerFrontend
    {
        private const string TAG = "AndroidPlayerFrontend";

        public override IMessageBus MessageBus { get { return message_bus; } }
        private AndroidPlayerMessageBus message_bus = new AndroidPlayerMessageBus () { ListenToConnections = false };

        /// <summary>
        /// Set true only in OnServiceConnected, not when BindService is called, so a bind request
        /// that has not yet connected still reads false here.
        /// </summary>
        private bool is_bound;
        private PlayerServiceConnection service_connection;
        private Context context;

        public AndroidPlayerFrontend (Context context)
        {
            this.context = context;
            service_connection = new PlayerServiceConnection (this);
            Session.Settings.PropertyChanged += OnSettingsChanged;

            BindToBackendPlayer ();
        }

        protected override void OnSessionStatusChanged (object sender, Net.Secret.SessionStatusArgs args)
        {
            BindToBackendPlayer ();
        }

        /// <summary>
        /// Finished shows nothing, PlayingElsewhere only broadcasts, and BadToken only
        /// deauthenticates; every other error, including unlisted values via default, becomes a
        /// short toast naming the track.
        /// </summary>
        protected override void HandleTrackPlaybackErrorMessage (Ipc.TrackPlaybackErrorMessage message)
        {
            string error_format;
            switch (message.PlaybackInfoError) {
                case TrackPlaybackInfoError.Finished:
                    return;
                case TrackPlaybackInfoError.NetworkError:
                    error_format = Catalog.GetString ("Network error playing {0}",
                        "{0} is the name of a song");
                    break;
                case TrackPlaybackInfoError.NotAllowed:
                    error_format = Catalog.GetString ("Not allowed to play {0}",
                        "{0} is the name of a song");
                    break;
                case TrackPlaybackInfoError.NotFound:
                    error_format = Catalog.GetString ("Could not find {0}",
                        "{0} is the name of a song");
                    break;
                case TrackPlaybackInfoError.InvalidStream:
                    error_format = Catalog.GetString ("Invalid stream for {0}",
                        "{0} is the name of a song");
                    break;
                case TrackPlaybackInfoError.MediaPlayerError:
                    error_format = Catalog.GetString ("Media Player error for {0}",
                        "{0} is the name of a song");
                    break;
                case TrackPlaybackInfoError.PlayingElsewhere:
                    context.SendBroadcast (new Intent (Net.AndroidSession.ActionPlayingElsewhere));
                    return;
                case TrackPlaybackInfoError.BadToken:
                    Session.Deauthenticate (DeauthenticationReason.BadApplication, true);
                    return;
                default:
                    error_format = Catalog.GetString ("Unknown playback error for {0}",
                        "{0} is the name of a song");
                    break;
            }

            string track_name = null;
            // An Empty key skips the model lookup; both that case and a missing track fall through
            // to the localized "Unknown" name.
            if (message.TrackKey != Data.ObjectKey.Empty) {
                var track = ModelFactory.GetInstance<Data.Track> (message.TrackKey);
                if (track != null) {
                    track_name = track.Name;
                }
            }

            if (track_name == null) {
                track_name = Catalog.GetString ("Unknown");
            }

            Toast.MakeText (context, Catalog.Format (error_format, track_name),
                ToastLength.Short).Show ();
        }

        /// <summary>
        /// Clearing the flag before UnbindService lets a later BindToBackendPlayer call bind again.
        /// </summary>
        public override void Close ()
        {
            if (is_bound) {
                is_bound = false;
                context.UnbindService (service_connection);
            }
        }

        // volume disabled on this player
        public override double Volume { get { return 100.0; } set { } }
        /// <summary>
        /// Seeking depends on the device, while pausing is always allowed.
        /// </summary>
        public override bool CanPause { get { return true; } }
        public override bool CanSeek { get { return DeviceHelper.DeviceCanSeek; } }

        private void BindToBackendPlayer ()
        {
            // Requires both not bound and an authenticated session; AutoCreate starts the service
            // if it is not running.
            if (!is_bound && Session.CurrentSessionStatus == Net.Secret.SessionStatus.Authenticated) {
                context.BindService (new Intent (context, typeof (Services.PlayerService)), service_connection, Bind.AutoCreate);
            }
        }

        private void OnSettingsChanged (object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the changed property's name is sent; the setting's value is not included in the
            // message.
            SendMessage (new Player.Ipc.SettingChangedMessage () { SettingName = e.PropertyName });
        }

        private class PlayerServiceConnection : Java.Lang.Object, IServiceConnection
        {
            private AndroidPlayerFrontend player_frontend;

            public PlayerServiceConnection (AndroidPlayerFrontend player_frontend)
            {
                this.player_frontend = player_frontend;
            }

            public void OnServiceConnected (ComponentName name, IBinder service)
            {
                // A repeated connection callback is ignored so only one outbound messenger is ever
                // added per binding.
                if (player_frontend.is_bound) {
                    return;
                }

                player_frontend.message_bus.AddOutboundConnection (new Messenger (service));
                player_frontend.is_bound = true;
                // The hello must follow AddOutboundConnection, since Send needs that outbound
                // messenger to reach the service.
                player_frontend.MessageBus.Send (new HelloMessage () { Token = player_frontend.message_bus.InboundMessenger });
            }

            public void OnServiceDisconnected (ComponentName name)
            {
                // Resetting the flag allows the next session status change to bind again.
                player_frontend.is_bound = false;
                player_frontend.message_bus.ClearOutboundConnections ();
            }
        }
    }
}
