/*
 * Shows the introduction screen that offers a free trial, sign-in and, when allowed, a choice
 * between development and production servers. OnCreate finds every widget before it constructs the
 * IntroPresenter, because the view events only forward subscriptions to the widgets' Click events
 * and would fail on unset fields. Display changes such as the button text, the extra subscription
 * info and the server options are pushed in through the IIntroView setters. OnSessionReady closes
 * the activity.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Util;
using Android.Views;
using Android.Widget;

using Vernacular;

using Selbevio.UI.Presenters;
using Selbevio.UI.Views;

namespace Selbevio.Activities
{
    [Activity (
        Label = "@string/introduction",
        Theme = "@style/Theme.NoTitle.Oi",
        ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize,
        WindowSoftInputMode = SoftInput.AdjustPan
    )]
    public class IntroActivity : BaseActivity, IIntroView
    {
        Button try_selbevio_button;
        Button sign_in_button;
        RadioButton use_dev_server;
        RadioButton use_prod_server;
        RadioGroup dev_server_options;
        TextView subscription_extra_info;

        protected override bool AuthenticationRequired { get { return false; } }
        protected override bool InternetRequired { get { return false; } }

        protected override void OnCreate (Android.OS.Bundle bundle)
        {
            base.OnCreate (bundle);

            SetContentView (Resource.Layout.intro);

            try_selbevio_button = FindViewById<Button> (Resource.Id.try_selbevio_button);
            sign_in_button = FindViewById<Button> (Resource.Id.sign_in_button);
            use_dev_server = FindViewById<RadioButton> (Resource.Id.use_dev_server);
            use_prod_server = FindViewById<RadioButton> (Resource.Id.use_prod_server);
            dev_server_options = FindViewById<RadioGroup> (Resource.Id.radio_group);
            subscription_extra_info = FindViewById<TextView> (Resource.Id.subscription_extra_info);

            var logo = FindViewById<ImageView> (Resource.Id.logo);
            logo.SetImageResource (Resource.Drawable.logo);

            var backgroundLayout = FindViewById<RelativeLayout> (Resource.Id.layout);
            backgroundLayout.SetBackgroundResource (Resource.Drawable.server_setup_bg);

            // Replaces the button text from the layout with the catalog string.
            // SetSubscribeButtonText can overwrite it again later.
            try_selbevio_button.Text = Catalog.GetString ("Try [product_name] for Free");

            // Added last, after every field is assigned, so that any handler attached through the
            // view events lands on a real widget.
            presenters.Add (new IntroPresenter (this));
        }

        protected override void OnResume ()
        {
            base.OnResume ();
        }

        /// <summary>
        /// These event accessors keep no delegate of their own. Adding or removing a handler goes
        /// straight to the button's Click, so the sender a handler receives is the button, not this
        /// activity.
        /// </summary>
        public event EventHandler LaunchSignUp {
            add { try_selbevio_button.Click += value; }
            remove { try_selbevio_button.Click -= value; }
        }

        public event EventHandler SignInActivated {
            add { sign_in_button.Click += value; }
            remove { sign_in_button.Click -= value; }
        }

        public void OnSessionReady ()
        {
            Finish ();
        }

        public event EventHandler DevServerActivated {
            add { use_dev_server.Click += value; }
            remove { use_dev_server.Click -= value; }
        }

        public event EventHandler ProdServerActivated {
            add { use_prod_server.Click += value; }
            remove { use_prod_server.Click -= value; }
        }

        public void SetDevServerText (string text)
        {
            use_dev_server.Text = text;
        }

        /// <summary>
        /// Before the group is shown, the radio button that matches Session.UseDevServer is
        /// checked, so the visible choice reflects the current setting. Hiding uses Gone, so the
        /// group takes no layout space.
        /// </summary>
        public void ShowDevServerOptions (bool show)
        {
            if (show) {
                if (Session.UseDevServer) {
                    dev_server_options.Check (Resource.Id.use_dev_server);
                } else {
                    dev_server_options.Check (Resource.Id.use_prod_server);
                }
                dev_server_options.Visibility = ViewStates.Visible;
            } else {
                dev_server_options.Visibility = ViewStates.Gone;
            }
        }

        public void SetSubscribeButtonText (string text)
        {
            try_selbevio_button.Text = text;
        }

        public void SetSubscriptionExtraInfoText (string text)
        {
            // A null or empty string hides the label with Gone. Any other text makes it visible.
            subscription_extra_info.Visibility = (String.IsNullOrEmpty (text) ?
                ViewStates.Gone : ViewStates.Visible);
            subscription_extra_info.Text = text;
        }
    }
}
