/*
 * Runs the e-mail step of sign-up inside a ViewFlipper: child 0 takes the address and child 1
 * confirms that a message was sent. The Done key and the verify button both raise one private
 * event, which the SignUpPresenter reaches through SignUpVerificationActivated. The presenter then
 * drives OnVerificationStarted and OnVerificationFinished, which toggle the progress row, the
 * button and the input. The header title always follows the displayed child, and OnDestroy nulls
 * the widget fields, which OnVerificationFinished checks so a late callback does nothing.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

using Hyena;

using Vernacular;

using Selbevio.UI.Presenters;
using Selbevio.UI.Services;
using Selbevio.UI.Views;

namespace Selbevio.Activities
{
    [Activity (
        Label = "@string/sign_up",
        ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize
    )]
    public class SignUpActivity : BaseActivity, ISignUpView, IHeaderedView
    {
        const string TAG = "SignUpActivity";

        ViewFlipper view_flipper;
        EditText signup_email;
        Button verify_button;
        LinearLayout signup_progress;
        TextView email_descr;
        Button done_button;
        Button edit_button;

        /// <summary>
        /// Backing delegate for SignUpVerificationActivated. It is raised with a null EventArgs
        /// from both the keyboard Done action and the verify button.
        /// </summary>
        event EventHandler verify_activated;

        protected override bool AuthenticationRequired { get { return false; } }

        protected override void OnCreate (Android.OS.Bundle bundle)
        {
            base.OnCreate (bundle);

            SetContentView (Resource.Layout.signup);

            view_flipper = FindViewById<ViewFlipper> (Resource.Id.view_flipper);
            signup_email = FindViewById<EditText> (Resource.Id.signup_email);
            verify_button = FindViewById<Button> (Resource.Id.verify_button);
            signup_progress = FindViewById<LinearLayout> (Resource.Id.signup_progress);
            email_descr = FindViewById<TextView> (Resource.Id.email_descr);
            done_button = FindViewById<Button> (Resource.Id.done_button);
            edit_button = FindViewById<Button> (Resource.Id.edit_button);

            EventHandler<Android.Text.TextChangedEventArgs> TextChangedHandler = delegate (object sender, Android.Text.TextChangedEventArgs e) {
                // The verify button is enabled only while the e-mail text is non-empty.
                verify_button.Enabled = Email.Length > 0;
            };

            signup_email.TextChanged += TextChangedHandler;
            signup_email.EditorAction += delegate (object o, TextView.EditorActionEventArgs args) {
                // Only the Done action with a subscriber is consumed. Any other action sets
                // Handled to false, so the keyboard keeps its default behaviour.
                if (verify_activated != null && args.ActionId == ImeAction.Done) {
                    verify_activated (this, null);
                    args.Handled = true;
                    return;
                }
                args.Handled = false;
            };

            verify_button.Click += delegate (object e, EventArgs m) {
                if (verify_activated != null) {
                    verify_activated (this, null);
                }
            };

            done_button.Click += delegate (object e, EventArgs m) {
                Finish ();
            };

            edit_button.Click += delegate (object e, EventArgs m) {
                // Goes back to the e-mail entry child so the address can be changed. The input is
                // re-enabled by OnVerificationFinished.
                FlipToView (0);
            };

            presenters.Add (new SignUpPresenter (this));

            // Runs the handler once by hand so the button starts disabled when the field is empty,
            // since no text change has fired yet.
            TextChangedHandler (this, null);
        }

        protected override void OnResume ()
        {
            base.OnResume ();

            HeaderView.HeaderMode = HeaderViewMode.Back;
            // Restores the step title for whichever child is displayed, for example after
            // returning to this activity on the confirmation child.
            SetHeaderTitle (view_flipper.DisplayedChild);
        }

        protected override void OnDestroy ()
        {
            base.OnDestroy ();

            view_flipper = null;
            signup_email = null;
            verify_button = null;
            signup_progress = null;
            email_descr = null;
            done_button = null;
            edit_button = null;
        }

        public string Email {
            get { return signup_email.Text; }
            set { signup_email.Text = value; }
        }

        public event EventHandler SignUpVerificationActivated {
            add { verify_activated += value; }
            remove { verify_activated -= value; }
        }

        public void OnVerificationStarted ()
        {
            // Hides the soft keyboard before the progress row replaces the verify button, so the
            // progress row is not covered.
            InputMethodManager imm = (InputMethodManager)GetSystemService ("input_method");
            imm.HideSoftInputFromWindow (verify_button.WindowToken, HideSoftInputFlags.NotAlways);

            verify_button.Visibility = ViewStates.Gone;
            signup_progress.Visibility = ViewStates.Visible;
            signup_email.Enabled = false;
        }

        public void OnVerificationFinished (bool success)
        {
            // User has gone back to the previous view
            if (signup_progress == null) {
                return;
            }

            // On success the message names the entered address and the flipper moves to child 1.
            // On success and on failure alike, the button and input are then restored.
            if (success) {
                signup_progress.Visibility = ViewStates.Invisible;
                email_descr.Text = Catalog.Format (Catalog.GetString (
                    "We just sent a message to {0} with a link to finish signing up.", "{0} is an email address"), Email);
                FlipToView (1);
            }

            signup_progress.Visibility = ViewStates.Gone;
            verify_button.Visibility = ViewStates.Visible;
            signup_email.Enabled = true;
        }

        public void OnSessionReady ()
        {
            Finish ();
        }

        void FlipToView (int viewId)
        {
            view_flipper.DisplayedChild = viewId;
            SetHeaderTitle (viewId);
        }

        void SetHeaderTitle (int viewId)
        {
            // The child index is zero-based, so child 0 shows "Step 1 of 3" and child 1 shows
            // "Step 2 of 3".
            HeaderView.SetTitle (Catalog.Format (Catalog.GetString ("Sign Up (Step {0} of 3)", "{0} is the current step number"), viewId + 1));
        }
    }
}
