// Stand-in for android.media's audio manager and remote control client: focus is always granted, and
// the media buttons reach the receiver the app registers.
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;

namespace Android.Media
{
    public class AudioManager : Java.Lang.Object
    {
        public const int AudiofocusGain = 1;
        public const int AudiofocusLoss = -1;
        public const int AudiofocusLossTransient = -2;
        public const int AudiofocusLossTransientCanDuck = -3;
        public const int AudiofocusRequestGranted = 1;

        public interface IOnAudioFocusChangeListener : Android.Runtime.IJavaObject
        {
        }

        public class AudioFocusChangeEventArgs : EventArgs
        {
            public AudioFocusChangeEventArgs (int focusChange)
            {
                FocusChange = focusChange;
            }

            public int FocusChange { get; private set; }
        }

        public int RequestAudioFocus (IOnAudioFocusChangeListener l, Stream streamType, int durationHint)
        {
            return AudiofocusRequestGranted;
        }

        public int AbandonAudioFocus (IOnAudioFocusChangeListener l)
        {
            return AudiofocusRequestGranted;
        }

        public void RegisterMediaButtonEventReceiver (ComponentName eventReceiver)
        {
            Kernel.SetDeviceData ("media-button", eventReceiver.ClassName);
        }

        /// <summary>
        /// Any call clears the registered receiver, whichever one is passed; Android removes only
        /// the matching receiver.
        /// </summary>
        public void UnregisterMediaButtonEventReceiver (ComponentName eventReceiver)
        {
            Kernel.SetDeviceData ("media-button", null);
        }

        public void RegisterRemoteControlClient (RemoteControlClient rcClient)
        {
        }

        public void UnregisterRemoteControlClient (RemoteControlClient rcClient)
        {
        }
    }

    public static class MediaMetadataRetriever
    {
        public const int MetadataKeyAlbum = 1;
        public const int MetadataKeyArtist = 2;
        public const int MetadataKeyDuration = 9;
        public const int MetadataKeyAlbumartist = 13;
        public const int MetadataKeyTitle = 7;
    }

    public class RemoteControlClient : Java.Lang.Object
    {
        public const int FlagKeyMediaPrevious = 1;
        public const int FlagKeyMediaPlay = 4;
        public const int FlagKeyMediaPlayPause = 8;
        public const int FlagKeyMediaPause = 16;
        public const int FlagKeyMediaStop = 32;
        public const int FlagKeyMediaNext = 128;
        public const int PlaystateStopped = 1;
        public const int PlaystatePaused = 2;
        public const int PlaystatePlaying = 3;
        public const int PlaystateBuffering = 8;

        /// <summary>
        /// The puts and Apply keep nothing, so no metadata reaches any display, unlike Android's
        /// editor, which sends it on Apply.
        /// </summary>
        public class MetadataEditor : Java.Lang.Object
        {
            public const int BitmapKeyArtwork = 100;

            public MetadataEditor PutString (int key, string value) { return this; }
            public MetadataEditor PutLong (int key, long value) { return this; }
            public MetadataEditor PutBitmap (int key, Bitmap bitmap) { return this; }
            public void Apply () { }
        }

        public RemoteControlClient (PendingIntent mediaButtonIntent)
        {
        }

        public void SetTransportControlFlags (int transportControlFlags)
        {
        }

        public MetadataEditor EditMetadata (bool startEmpty)
        {
            return new MetadataEditor ();
        }

        /// <summary>
        /// The state goes nowhere here; Android passes it to the remote control display.
        /// </summary>
        public void SetPlaybackState (int state)
        {
        }
    }
}

namespace Android.Webkit
{
    // Records the URL it is given and loads nothing; the page "finishes" at once.
    public class WebView : Android.Widget.AbsoluteLayout
    {
        WebViewClient client;

        public WebView (Context context) : base (context) { }
        public WebView (Context context, Android.Util.IAttributeSet attrs) : base (context, attrs) { }
        public WebView (Context context, Android.Util.IAttributeSet attrs, int defStyle) : base (context, attrs) { }

        /// <summary>
        /// Unlike LoadUrl, this never calls the client's OnPageFinished, which Android does once
        /// the data has loaded.
        /// </summary>
        public void LoadData (string data, string mimeType, string encoding)
        {
            Url = "data:" + mimeType;
        }

        public string Url { get; private set; }

        public void SetWebViewClient (WebViewClient client)
        {
            this.client = client;
        }

        public void LoadUrl (string url)
        {
            Url = url;
            if (client != null)
                Post (() => client.OnPageFinished (this, url));
        }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading (WebView view, string url)
        {
            return false;
        }

        public virtual void OnPageFinished (WebView view, string url)
        {
        }
    }
}

namespace Android.Widget
{
    public class AbsoluteLayout : Android.Views.ViewGroup
    {
        public AbsoluteLayout (Context context) : base (context) { }
        public AbsoluteLayout (Context context, Android.Util.IAttributeSet attrs) : base (context, attrs) { }
    }
}
