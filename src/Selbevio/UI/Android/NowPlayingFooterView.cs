/*
 * A footer bar that shows what is now playing, driven by a presenter created once the layout is
 * inflated. The presenter pushes primary and secondary text, an icon uri and visibility through
 * the view interface; tertiary text and the title are accepted and ignored. The footer starts
 * hidden. FooterActivated fires for a tap on the footer itself or on its speed-dial button.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

using Selbevio.UI.Views;
using Selbevio.UI.Presenters;

namespace Selbevio.UI.Android
{
    public class NowPlayingFooterView : RelativeLayout, INowPlayingFooterView
    {
        TextView primary_text;
        TextView secondary_text;

        AsyncImageView icon;

        NowPlayingFooterPresenter presenter;
        ImageButton button;

        public NowPlayingFooterView(Context context) : base(context)
        { LoadLayout(context); }

        public NowPlayingFooterView(Context context, IAttributeSet attrs) : base(context, attrs)
        { LoadLayout(context); }

        public NowPlayingFooterView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        { LoadLayout(context); }

        private void LoadLayout(Context context)
        {
            LayoutInflater inflater = LayoutInflater.From(context);
            inflater.Inflate(Resource.Layout.now_playing_footer, this, true);

            primary_text = FindViewById<TextView>(Resource.Id.primary_text);
            secondary_text = FindViewById<TextView>(Resource.Id.secondary_text);
            icon = FindViewById<AsyncImageView>(Resource.Id.icon);
            button = FindViewById<ImageButton>(Resource.Id.speed_dial_button);

            // Starts gone, so the footer appears only when SetVisible(true) is called.
            Visibility = ViewStates.Gone;

            presenter = new NowPlayingFooterPresenter(this);
        }

        public void SetPrimaryText(string text)
        {
            primary_text.Text = text;
        }

        public void SetSecondaryText(string text)
        {
            secondary_text.Text = text;
        }

        /// <summary>
        /// The call has no effect in this view.
        /// </summary>
        public void SetTertiaryText(string text)
        { }

        public void SetIconUri(Uri uri)
        {
            // The icon is requested at 50 by 50 from the image store; results from earlier uris
            // are ignored by the image view.
            icon.LoadUriFromImageStore(uri, 50, 50);
        }

        public void SetVisible(bool visible)
        {
            Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
        }

        public void DisposePresenter()
        {
            presenter.Dispose();
            presenter = null;
        }

        public event EventHandler FooterActivated {
            // Each subscription attaches to both views, so one handler runs for either tap, with
            // the tapped view as sender.
            add { Click += value; button.Click += value; }
            remove { Click -= value; button.Click -= value; }
        }

        public void SetTitle(string title)
        { }
    }
}
