/*
 * Receives the ACTION_MEDIA_BUTTON broadcasts sent by hardware buttons and by the remote control
 * client, and forwards each recognised key to a static SelbevioPlayerFrontend method.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Selbevio.Activities;

namespace Selbevio.Player {
    [BroadcastReceiver (Label = "Remote Control Receiver")]
    [IntentFilter (new []{Intent.ActionMediaButton})]
    public class RemoteControlReceiver : BroadcastReceiver {
        public override void OnReceive (Context context, Intent intent)
        {
            KeyEvent key_event = (KeyEvent) intent.Extras.Get (Intent.ExtraKeyEvent);
            // Each press delivers both a down and an up event; acting only on down makes one press
            // trigger one action.
            if (key_event.Action != KeyEventActions.Down)
                return;

            switch (key_event.KeyCode) {
                // The headset hook button is handled the same as play/pause and toggles playback,
                // while keys not listed here are ignored.
                case Keycode.Headsethook:
                case Keycode.MediaPlayPause:
                    SelbevioPlayerFrontend.TogglePlay ();
                    break;

                case Keycode.MediaPlay:
                    SelbevioPlayerFrontend.Play ();
                    break;

                case Keycode.MediaPause:
                    SelbevioPlayerFrontend.Pause ();
                    break;

                case Keycode.MediaStop:
                    SelbevioPlayerFrontend.Stop ();
                    break;

                case Keycode.MediaNext:
                    SelbevioPlayerFrontend.SkipNext ();
                    break;

                case Keycode.MediaPrevious:
                    SelbevioPlayerFrontend.SkipPrevious ();
                    break;
            }
        }
    }
}
