/*
 * Wraps AudioManager for the player. It tracks audio focus in Focus and re-raises system focus
 * changes as AudioFocusChange, registers the media button receiver, and on Ice Cream Sandwich or
 * later registers a RemoteControlClient that is fed track metadata and playback state.
 * RegisterMediaButtons must run before SetCurrentTrack and SetStatus have any effect, because both
 * return early while rc_client is null. Artwork is fetched asynchronously and applied through a
 * second call to SetCurrentTrack once it arrives.
 */
using System;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Object = Java.Lang.Object;

using Selbevio;
using Selbevio.Data;
using Selbevio.Local;
using Hyena;

namespace Selbevio.Player {
    public class RemoteControlHelper : Object, AudioManager.IOnAudioFocusChangeListener {
        /// <summary>
        /// Starts as NoFocusNoDuck on Froyo and later, and as Focused on older platforms, where
        /// there is no focus to ask for. Only RequestFocus, AbandonFocus and OnAudioFocusChange
        /// change it afterwards.
        /// </summary>
        public AudioFocus Focus {get; private set;}

        public event EventHandler AudioFocusChange;

        public bool SupportsAudioFocus {
            get { return Build.VERSION.SdkInt >= BuildVersionCodes.Froyo; }
        }

        /// <summary>
        /// Media button registration is tied to the same Froyo API level as audio focus.
        /// </summary>
        public bool SupportsMediaButtons {
            get { return SupportsAudioFocus; }
        }

        public bool SupportsRemoteControls {
            get { return Build.VERSION.SdkInt >= BuildVersionCodes.IceCreamSandwich; }
        }

        private const string TAG = "RemoteControlHelper";

        private Context context;
        private AudioManager audio_manager;
        private ComponentName media_button_receiver;
        private Track current_track;
        private Bitmap current_artwork;
        private RemoteControlClient rc_client;
        
        public RemoteControlHelper (Context context, ComponentName mediaButtonReceiver)
        {
            this.context = context;
            audio_manager = (AudioManager) this.context.GetSystemService (Context.AudioService);
            media_button_receiver = mediaButtonReceiver;

            if (audio_manager == null || media_button_receiver == null)
                Hyena.Log.Warning (TAG, "Null fields... AudioMgr={0}, MediaButtons={1}", audio_manager, media_button_receiver);

            Focus = SupportsAudioFocus ? AudioFocus.NoFocusNoDuck : AudioFocus.Focused;
        }

        /// <summary>
        /// Drops the references to the context and the audio manager once the Java peer is
        /// disposed.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            base.Dispose (disposing);
            audio_manager = null;
            context = null;
        }

        public void RequestFocus ()
        {
            if (!SupportsAudioFocus)
                return;

            // No request is sent while already focused, and if the request is not granted, Focus
            // keeps its previous value.
            if (Focus != AudioFocus.Focused) {
                Hyena.Log.Info (TAG, "Requesting audio focus");
                int request = audio_manager.RequestAudioFocus (this, Stream.Music, AudioManager.AudiofocusGain);
                if (request == AudioManager.AudiofocusRequestGranted)
                    Focus = AudioFocus.Focused;
            }
        }

        public void AbandonFocus ()
        {
            if (!SupportsAudioFocus)
                return;

            // Abandoning is attempted only while focused; if it is not granted, Focus stays
            // Focused.
            if (Focus == AudioFocus.Focused) {
                Hyena.Log.Info (TAG, "Abandoning audio focus");
                int request = audio_manager.AbandonAudioFocus (this);
                if (request == AudioManager.AudiofocusRequestGranted)
                    Focus = AudioFocus.NoFocusNoDuck;
            }
        }

        public void OnAudioFocusChange (int focus)
        {
            Hyena.Log.Info (TAG, "Audio Focus changed to {0}", focus);
            // A transient loss is handled like a permanent one, while a loss that allows ducking
            // gets its own state. Any other code leaves Focus unchanged, but the event below is
            // still raised.
            switch (focus) {
                case AudioManager.AudiofocusGain: Focus = AudioFocus.Focused; break;
                case AudioManager.AudiofocusLoss: case AudioManager.AudiofocusLossTransient: Focus = AudioFocus.NoFocusNoDuck; break;
                case AudioManager.AudiofocusLossTransientCanDuck: Focus = AudioFocus.NoFocusCanDuck; break;
            }

            if (AudioFocusChange != null)
                AudioFocusChange (this, new AudioManager.AudioFocusChangeEventArgs (focus));
        }

        /// <summary>
        /// Passing false registers only the media button receiver and leaves the remote control
        /// client alone.
        /// </summary>
        public void RegisterMediaButtons (bool includeRemoteControls = true)
        {
            if (SupportsMediaButtons) {
                Hyena.Log.Info (TAG, "Registering media buttons");
                audio_manager.RegisterMediaButtonEventReceiver (media_button_receiver);
            }

            if (includeRemoteControls && SupportsRemoteControls) {
                Hyena.Log.Info (TAG, "Registering remote controls");

                // The client is created and registered only once and then reused; its transport
                // flags are applied again on every call.
                if (rc_client == null) {
                    // Buttons on the remote control client arrive as ACTION_MEDIA_BUTTON
                    // broadcasts to the same receiver component that handles hardware media
                    // buttons.
                    Intent intent = new Intent (Intent.ActionMediaButton);
                    intent.SetComponent (media_button_receiver);
                    PendingIntent pi = PendingIntent.GetBroadcast (context, 0, intent, 0);
                    rc_client = new RemoteControlClient (pi);
                    audio_manager.RegisterRemoteControlClient (rc_client);
                }

                rc_client.SetTransportControlFlags (
                    RemoteControlClient.FlagKeyMediaPlay
                    | RemoteControlClient.FlagKeyMediaPause
                    | RemoteControlClient.FlagKeyMediaPlayPause
                    | RemoteControlClient.FlagKeyMediaStop
                    | RemoteControlClient.FlagKeyMediaNext
                    | RemoteControlClient.FlagKeyMediaPrevious
                );
            }
        }

        public void UnregisterMediaButtons (bool includeRemoteControls = true)
        {
            if (includeRemoteControls && SupportsRemoteControls) {
                Hyena.Log.Info (TAG, "Unregistering remote controls");
                audio_manager.UnregisterRemoteControlClient (rc_client);
                // With rc_client null, SetCurrentTrack and SetStatus do nothing until
                // RegisterMediaButtons runs again.
                rc_client = null;
            }

            if (SupportsMediaButtons) {
                Hyena.Log.Info (TAG, "Unregistering media buttons");
                audio_manager.UnregisterMediaButtonEventReceiver (media_button_receiver);
            }
        }

        public void SetCurrentTrack (Track track, Bitmap artwork = null)
        {
            if (!SupportsRemoteControls || rc_client == null)
                return;

            Hyena.Log.Info (TAG, "Setting track to {0}", track);

            // When the track keeps the same icon URI and no new bitmap is given, the cached
            // artwork is reused, so the metadata update does not blank the image.
            if (current_track != null && track != null && current_track.IconUri == track.IconUri && artwork == null)
                artwork = current_artwork;

            current_track = track;

            // Passing true clears the previous metadata, so only the values put below are shown
            // after Apply.
            RemoteControlClient.MetadataEditor mde = rc_client.EditMetadata (true);
            if (track != null) {
                mde
                    .PutString (MediaMetadataRetriever.MetadataKeyAlbum, track.AlbumName)
                    .PutString (MediaMetadataRetriever.MetadataKeyAlbumartist, track.AlbumArtistName)
                    .PutString (MediaMetadataRetriever.MetadataKeyTitle, track.Name)
                    .PutString (MediaMetadataRetriever.MetadataKeyArtist, track.ArtistName)
                    .PutLong (MediaMetadataRetriever.MetadataKeyDuration, (long)track.Duration.TotalMilliseconds)
                ;
            } else {
                // A null track clears the cached artwork, and the cleared metadata is applied with
                // nothing added.
                current_artwork = null;
            }

            if (artwork != null) {
                current_artwork = artwork;
                mde.PutBitmap (RemoteControlClient.MetadataEditor.BitmapKeyArtwork, artwork);
            } else if (track != null && track.IconUri != null) {
                current_artwork = null;
                var wm = context.GetSystemService ("window").JavaCast<IWindowManager> ();
                DisplayMetrics dm = new DisplayMetrics ();
                wm.DefaultDisplay.GetMetrics (dm);
                // Requests a square image as wide as the screen. For example, if track A's request
                // is still loading when track B is set, A's callback sees a different IconUri and
                // is dropped. A matching bitmap re-enters SetCurrentTrack, which then takes the
                // artwork branch and applies the metadata again.
                Session.ImageStore.Get (track.IconUri, dm.WidthPixels, dm.WidthPixels, delegate (Uri uri, object bitmap) {
                    // Make sure image isn't stale
                    if (bitmap != null && current_track != null && current_track.IconUri == uri) {
                        current_artwork = bitmap as Bitmap;
                        SetCurrentTrack (current_track, current_artwork);
                    }
                });
            }

            mde.Apply ();
        }

        public void SetStatus (PlayerStatus remoteControlStatus)
        {
            if (!SupportsRemoteControls || rc_client == null)
                return;

            Hyena.Log.Info (TAG, "Setting status to {0}", remoteControlStatus);

            // The three buffering statuses all map to one buffering state, and any status not
            // listed leaves the playback state unchanged.
            switch (remoteControlStatus) {
                case PlayerStatus.BufferingCantPlay:
                case PlayerStatus.BufferingCanPlay:
                case PlayerStatus.WaitingToBuffer:
                    rc_client.SetPlaybackState (RemoteControlClient.PlaystateBuffering);
                    break;
                case PlayerStatus.Paused:
                    rc_client.SetPlaybackState (RemoteControlClient.PlaystatePaused);
                    break;
                case PlayerStatus.Playing:
                    rc_client.SetPlaybackState (RemoteControlClient.PlaystatePlaying);
                    break;
                case PlayerStatus.Stopped:
                    rc_client.SetPlaybackState (RemoteControlClient.PlaystateStopped);
                    break;
            }
        }
    }
}
