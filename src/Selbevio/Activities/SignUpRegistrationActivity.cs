/*
 * Collects the last sign-up step's profile fields and exposes them through ISignUpRegistrationView
 * to the SignUpRegistrationPresenter registered in OnCreate. The confirmation code arrives as an
 * intent extra, and OnResume shows a dialog that closes the screen when the code is missing or not
 * exactly 40 characters long. The save button stays disabled until the code and all six text
 * fields are non-empty. Clicking it raises SignUpUserProfileActivated for the presenter, which
 * calls back OnUserProfileReviewed; that may show the terms dialog first and then raises
 * SignUpEulaReviewed. The authentication callbacks switch the view flipper between child 0 (the
 * form) and child 1, and OnSessionReady finishes the activity.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Method;
using Android.Views.InputMethods;
using Android.Webkit;
using Android.Widget;
using Vernacular;
using Selbevio;
using Selbevio.Data;
using Selbevio.Local;
using Selbevio.MobileCarrier;
using Selbevio.MobileCarrier.Subscription;
using Selbevio.Net;
using Selbevio.UI;
using Selbevio.UI.Android;
using Selbevio.UI.Views;
using Selbevio.UI.Presenters;
using Hyena;
using Selbevio.Localization;
using Android.Views;


namespace Selbevio.Activities
{
    [Activity (Label = "@string/registration", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize)]
    public class SignUpRegistrationActivity : BaseActivity, ISignUpRegistrationView
    {
        /// <summary>
        /// Intent extra key under which the caller passes the confirmation code; it is read once in
        /// OnCreate.
        /// </summary>
        public const string CONFIRMATION_CODE = "Selbevio.Activities.SignUpActivity.CONFIRMATION_CODE";
        public string ConfirmationCode {get;set;}

        /// <summary>
        /// Answers false to the base activity's authentication check, since the user has no account
        /// yet on this screen.
        /// </summary>
        protected override bool AuthenticationRequired
        {
            get { return false; }
        }

        private const string TAG = "SignUpRegistrationActivity";

        string[] gender_list;
        ViewFlipper view_flipper;

        EditText first_name;
        EditText last_name;
        EditText password;
        EditText confirm;
        EditText location;
        EditText username;

        Button gender_button;
        Button birthdate_button;
        Button save_button;
        FinePrintWebView fine_print_webview;
        RadioGroup syrafen_radio_group;
        RadioButton syrafen_subscribe_option;
        RadioButton syrafen_gift_card_option;

        protected override void OnCreate (Bundle bundle)
        {
            base.OnCreate (bundle);

            SetContentView (Resource.Layout.sign_up_registration_fragment);

            // The step number is the literal 3, so the title always reads as step 3 of 3.
            HeaderView.SetTitle (Catalog.Format (Catalog.GetString ("Sign Up (Step {0} of 3)", "{0} is the current step number"), 3));

            // Both a null intent and a missing extra leave the code null, and OnResume then
            // rejects it.
            ConfirmationCode = Intent == null ? null : Intent.GetStringExtra (CONFIRMATION_CODE);
            view_flipper = FindViewById<ViewFlipper> (Resource.Id.view_flipper);

            first_name = FindViewById<EditText> (Resource.Id.first_name);
            last_name = FindViewById<EditText> (Resource.Id.last_name);
            password = FindViewById<EditText> (Resource.Id.password);
            confirm = FindViewById<EditText> (Resource.Id.confirm);
            location = FindViewById<EditText> (Resource.Id.location);
            username = FindViewById<EditText> (Resource.Id.username);
            gender_button = FindViewById<Button> (Resource.Id.gender_button);
            birthdate_button = FindViewById<Button> (Resource.Id.birthdate_button);
            save_button = FindViewById<Button> (Resource.Id.save_button);
            syrafen_radio_group = FindViewById<RadioGroup> (Resource.Id.syrafen_radio_group);
            syrafen_subscribe_option = FindViewById<RadioButton> (Resource.Id.syrafen_subscribe_option);
            syrafen_gift_card_option = FindViewById<RadioButton> (Resource.Id.syrafen_gift_card_option);
            fine_print_webview = FindViewById<FinePrintWebView> (Resource.Id.fine_print_webview);

            // use the default typeface instead of the monospacing
            password.SetTypeface (Typeface.Default, TypefaceStyle.Normal);
            confirm.SetTypeface (Typeface.Default, TypefaceStyle.Normal);

            {
                // Its pretty ugly to refer to the HTML directly inside of the UI layer, but we've decided that we
                // won't see new languages or new versions of Android with Spannables anytime soon.

                string text = Catalog.GetString ("%(strong)Try free for 30 days.%(endStrong) $9.99/month + sales tax billed to your SYRAFEN account when free trial ends. Cancel any time.",
                    "please be careful to preserve the %(strong) tags")
                    .Replace ("%(strong)", "<b>").Replace ("%(endStrong)", "</b>");

                // The placeholders are replaced after the catalog lookup, so the translated string
                // keeps them; Html.FromHtml then turns the resulting b tags into bold spans.
                syrafen_subscribe_option.SetText (Html.FromHtml (text), TextView.BufferType.Spannable);
            }
            {
                // Its pretty ugly to refer to the HTML directly inside of the UI layer, but we've decided that we
                // won't see new languages or new versions of Android with Spannables anytime soon.

                string text = Catalog.GetString ("%(strong)Use gift card.%(endStrong) Enter code on next screen.",
                    "please be careful to preserve the HTML %(strong) tags")
                    .Replace ("%(strong)", "<b>").Replace ("%(endStrong)", "</b>");

                syrafen_gift_card_option.SetText (Html.FromHtml (text), TextView.BufferType.Spannable);
            }

            // Recomputes whether the save button is enabled. Gender and Birthdate are not part of
            // this check, so only the code and the six text fields gate saving.
            EventHandler<TextChangedEventArgs> valid_form = delegate {
                bool enabled =
                    !string.IsNullOrEmpty (ConfirmationCode)
                    && !string.IsNullOrEmpty (FirstName)
                    && !string.IsNullOrEmpty (LastName)
                    && !string.IsNullOrEmpty (Password)
                    && !string.IsNullOrEmpty (Confirm)
                    && !string.IsNullOrEmpty (Location)
                    && !string.IsNullOrEmpty (UserName);

                save_button.Enabled = enabled;
            };
            // The same handler is attached to every text field, so each edit in any field
            // re-evaluates the whole form.
            first_name.TextChanged += valid_form;
            last_name.TextChanged += valid_form;
            password.TextChanged += valid_form;
            confirm.TextChanged += valid_form;
            location.TextChanged += valid_form;
            username.TextChanged += valid_form;

            // The order matters: index 0 maps to "m" and index 1 to "f", both in the dialog
            // callback below and in the Gender setter.
            gender_list = new []{
                Catalog.GetString ("Male"),
                Catalog.GetString ("Female")
            };

            gender_button.Click += delegate {
                var builder = new AlertDialog.Builder (this);
                builder.SetTitle (Catalog.GetString ("Select your Gender"));
                builder.SetItems (gender_list, delegate (object sender, DialogClickEventArgs o) {
                    // For example, tapping "Female" gives Which == 1, which sets "f"; the setter
                    // then relabels the button with gender_list[1].
                    Gender = o.Which == 0 ? "m" : "f";
                });

                builder.Create ().Show ();
            };

            // Writes the backing field rather than the property, so the button label is not
            // touched until the user picks a date; the picker still opens on today.
            birthdate = DateTime.Now;
            birthdate_button.Click += delegate {
                // DatePickerDialog takes zero-based months, hence Month - 1; for example, March
                // (3) opens the picker at month index 2.
                var dialog = new DatePickerDialog (this, delegate (object sender, DatePickerDialog.DateSetEventArgs v) {
                    Birthdate = v.Date;
                }, Birthdate.Year, Birthdate.Month - 1, Birthdate.Day);

                dialog.Show ();
            };

            // The presenter gets this activity as its view; the presenters collection belongs to
            // the base activity.
            presenters.Add (new SignUpRegistrationPresenter (this));

            // Runs the check once at startup so the button starts disabled; the handler ignores
            // its arguments, so passing null is harmless.
            valid_form (this, null);
        }

        protected override void OnDestroy ()
        {
            base.OnDestroy ();

            // After teardown the flipper reference is null, which makes the authentication
            // callbacks below return without doing anything.
            view_flipper = null;

            first_name = last_name = password = confirm = location = username = null;

            gender_button = birthdate_button = save_button = null;
        }

        protected override void OnResume ()
        {
            base.OnResume ();

            HeaderView.HeaderMode = Selbevio.UI.Views.HeaderViewMode.Back;

            // There's only one case we could hit this... and there's no way we should be
            // able to offer this option to the user!
            if (ConfirmationCode == null || ConfirmationCode.Length != 40) {
                // The single OK button finishes the activity, so a bad confirmation code sends the
                // user back out of this step.
                var buttons = new Dictionary<DialogButtonType, DialogButtonAttributes> {
                    { DialogButtonType.OK, new DialogButtonAttributes { Title = Catalog.GetString ("OK"), Activated = delegate { Finish(); } } },
                };

                Log.Error (TAG, "Invalid confirmation code: {0}", ConfirmationCode);

                DialogManager.Show (Catalog.GetString ("Invalid confirmation code!"), null, buttons, true);
            }
        }

        //===================================================
        //   INTERFACE METHODS
        //===================================================

        public event EventHandler SignUpUserProfileActivated
        {
            // The event is forwarded straight to the save button's Click, so subscribers receive
            // the button as the sender.
            add { save_button.Click += value; }
            remove { save_button.Click -= value; }
        }

        public event EventHandler SignUpEulaReviewed;

        /// <summary>
        /// Called back by the presenter after it has checked the profile; when valid is false,
        /// nothing happens here.
        /// </summary>
        public void OnUserProfileReviewed (bool valid)
        {
            if(!valid)
            {
                return;
            }

            // Hide the keyboard for our next page
            InputMethodManager m;
            // The save button's window token identifies the window whose soft keyboard is hidden.
            m = (InputMethodManager) GetSystemService(InputMethodService);
            m.HideSoftInputFromWindow(save_button.WindowToken,HideSoftInputFlags.NotAlways);

            // Once the terms have been accepted in this session, the dialog is skipped and the
            // event is raised at once.
            if (!Session.AcceptedEula)
            {
                // Prompt the user to review the EULA
                var dialog_button_action = new EventHandler <DialogButtonEventArgs>(
                    delegate (object sender, DialogButtonEventArgs e)
                    {
                        // Currently -1 == Primary == Accept!
                        Session.AcceptedEula = e.Which == -1;
                        SignUpEulaReviewed(this, null);
                    }
                );
                var buttons = new Dictionary <DialogButtonType, DialogButtonAttributes>
                {
                    { DialogButtonType.OK, new DialogButtonAttributes { Title = SelbevioCatalog.Accept, Activated = dialog_button_action } },
                    { DialogButtonType.Cancel, new DialogButtonAttributes { Title = SelbevioCatalog.Cancel, Activated = dialog_button_action } },
                };
                // The terms are shown as a web page loaded from TermsOfServiceUrl, with Accept and
                // Cancel buttons.
                DialogManager.ShowWebAlert(SelbevioCatalog.TermsOfServiceTitle, SelbevioCatalog.TermsOfServiceUrl, buttons);
            }
            else
            {
                SignUpEulaReviewed(this, null);
            }
        }

        public string FirstName
        {
            // These properties read and write the live EditText contents; no separate copy is
            // kept.
            get { return first_name.Text; }
            set { first_name.Text = value; }
        }

        public string LastName
        {
            get { return last_name.Text; }
            set { last_name.Text = value; }
        }

        public string Password
        {
            get { return password.Text; }
            set { password.Text = value; }
        }

        public string Confirm
        {
            get { return confirm.Text; }
            set { confirm.Text = value; }
        }

        public string Location
        {
            get { return location.Text; }
            set { location.Text = value; }
        }

        public string UserName
        {
            get { return username.Text; }
            set { username.Text = value; }
        }

        string gender;
        /// <summary>
        /// Accepts only "m" or "f". Any other value throws before the button label or the field
        /// changes, and the getter returns null until a choice is made.
        /// </summary>
        public string Gender
        {
            get { return gender; }
            set {
                if (value != "m" && value != "f")
                    throw new ArgumentException ("Only m and f are available", "Gender");

                int index = value == "m" ? 0 : 1;
                gender_button.Text = gender_list[index];
                gender = value;
            }
        }

        DateTime birthdate;
        /// <summary>
        /// The setter also relabels the button with the long date format of the current culture.
        /// </summary>
        public DateTime Birthdate
        {
            get { return birthdate; }
            set {
                birthdate = value;
                birthdate_button.Text = birthdate.ToLongDateString ();
            }
        }

        /// <summary>
        /// Shows flipper child 1 while authentication runs.
        /// </summary>
        public void OnAuthenticationStarted ()
        {
            if (view_flipper == null)
                return;

            view_flipper.DisplayedChild = 1;
        }

        /// <summary>
        /// On failure the form (child 0) comes back. On success the flipper stays on child 1 until
        /// OnSessionReady finishes the activity.
        /// </summary>
        public void OnAuthenticationFinished (bool success)
        {
            // If we were successful, we should see a session ready transition instead
            if (success || view_flipper == null)
                return;

            view_flipper.DisplayedChild = 0;
        }

        public void OnSessionReady ()
        {
            Finish ();
        }

        public void SetSyrafenRegisterOptionsVisible(bool visible) {
            // The fine-print view and the radio group are always shown or hidden together.
            fine_print_webview.Visibility = syrafen_radio_group.Visibility = visible ? ViewStates.Visible : ViewStates.Gone;
            if (visible) {
                // Replaces the save button's layout params with fresh LinearLayout params that
                // keep only its width and height.
                var layout_params = new LinearLayout.LayoutParams (save_button.LayoutParameters.Width, save_button.LayoutParameters.Height);
                save_button.LayoutParameters = layout_params;
            }
        }

        public SyrafenSignupOptions SelectedSyrafenSignupOption {
            get {
                // Any state in which the subscribe option is not checked, including neither option
                // being checked, reports UseGiftCard.
                if (syrafen_subscribe_option.Checked) {
                    return SyrafenSignupOptions.SubscribeSyrafen;
                } else {
                    return SyrafenSignupOptions.UseGiftCard;
                }
            }
        }

    }
}
