/*
 * Presenters for the account screens: intro, sign-in, the two sign-up steps, and authorizing
 * another app. Each constructor subscribes to its view's events and registers the matching
 * unsubscription with OnDispose. Service answers arrive through ForView callbacks. The session
 * presenters also listen for SessionStatusChanged. When the status becomes Authenticated while
 * their view still exists, they run OnSessionReady, which mostly opens the springboard with
 * clear_top and lets the view close. IntroPresenter.OpenScreens counts the live session
 * presenters, so a lone intro screen moves on by itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Data.Models;
using Selbevio.Localization;
using Selbevio.MobileCarrier;
using Selbevio.MobileCarrier.Subscription;
using Selbevio.Modules;
using Selbevio.Net;
using Selbevio.Net.Secret;
using Selbevio.UI.Services;
using Selbevio.UI.Views;
using Vernacular;

namespace Selbevio.UI.Presenters
{
    // A presenter whose view goes away once the session is ready.
    public abstract class SessionPresenter<TView> : Presenter<TView> where TView : class
    {
        protected SessionPresenter (TView view) : base (view)
        {
            // The handler is kept in a local so the same delegate can be removed on dispose. A
            // status event that arrives after View is null is ignored.
            EventHandler<SessionStatusArgs> changed = (sender, args) => {
                if (View != null && args.Status == SessionStatus.Authenticated)
                    OnSessionReady ();
            };
            Session.SessionStatusChanged += changed;
            // Every session presenter increments the count here, including sign-in and both
            // sign-up steps, and decrements it on dispose. The count therefore follows the open
            // account screens.
            IntroPresenter.OpenScreens++;
            OnDispose (() => { Session.SessionStatusChanged -= changed; IntroPresenter.OpenScreens--; });
        }

        protected abstract void OnSessionReady ();

        // The springboard, on top of nothing else, with what it is to show first.
        protected static void GoToSpringboard (string extra = null, string value = null)
        {
            // Every call sends clear_top=true. When extra is given it is added beside it, so
            // ("show_gift_card_dialog", "true") gives two entries; a null value is still stored
            // under its key.
            var extras = new Dictionary<string, string> { { "clear_top", "true" } };
            if (extra != null)
                extras [extra] = value;
            NavigationManager.Navigate (typeof (ISpringboardView), extras);
        }
    }

    // The first screen: sign in, try for free, and the choice of server where there is a development one.
    // A session that becomes ready while no other of these screens is open (the old app's stored
    // sign-in) goes on to the springboard.
    public class IntroPresenter : SessionPresenter<IIntroView>
    {
        // How many of these screens (sign in, sign up and this one) are open.
        internal static int OpenScreens;

        public IntroPresenter (IIntroView view) : base (view)
        {
            EventHandler sign_in = (s, e) => NavigationManager.Navigate (typeof (ISignInView));
            EventHandler sign_up = (s, e) => NavigationManager.Navigate (typeof (ISignUpView));
            EventHandler dev = (s, e) => Session.UseDevServer = true;
            EventHandler prod = (s, e) => Session.UseDevServer = false;
            view.SignInActivated += sign_in;
            view.LaunchSignUp += sign_up;
            view.DevServerActivated += dev;
            view.ProdServerActivated += prod;
            OnDispose (() => {
                view.SignInActivated -= sign_in;
                view.LaunchSignUp -= sign_up;
                view.DevServerActivated -= dev;
                view.ProdServerActivated -= prod;
            });
            // The development options appear only when this environment variable holds a non-empty
            // value; null and empty both hide them.
            var dev_server = Environment.GetEnvironmentVariable ("SELBEVIO_DEV_SERVICE_URL");
            view.ShowDevServerOptions (!String.IsNullOrEmpty (dev_server));
            if (!String.IsNullOrEmpty (dev_server))
                view.SetDevServerText (Catalog.Format (Catalog.GetString ("Development server ({0})"), dev_server));
            view.SetSubscriptionExtraInfoText (null);
            // An already-authenticated session gets the same handling as one that becomes ready
            // later, since the status change may have happened before this presenter subscribed.
            if (Session.IsAuthenticated)
                OnSessionReady ();
        }

        protected override void OnSessionReady ()
        {
            // The count is 1 only when the intro is the sole account screen. If sign-in or sign-up
            // is also open, it is at least 2 and the intro only tells its own view.
            if (OpenScreens == 1)
                GoToSpringboard ();
            View.OnSessionReady ();
        }
    }

    // Signs in with email and password; the first sign-in asks for the terms of service.
    public class SignInPresenter : SessionPresenter<ISignInView>
    {
        public SignInPresenter (ISignInView view) : base (view)
        {
            // Prefills the last known email; the ?? "" keeps the field from getting null.
            view.Email = Session.Email ?? "";
            EventHandler sign_in = (s, e) => SignIn ();
            view.SignInActivated += sign_in;
            OnDispose (() => view.SignInActivated -= sign_in);
        }

        void SignIn ()
        {
            // An empty email or password returns without any message or request.
            if (String.IsNullOrEmpty (View.Email) || String.IsNullOrEmpty (View.Password))
                return;
            View.OnAuthenticationStarted ();
            // Only failures are handled here. Success is left to OnSessionReady, which runs once
            // the session status becomes Authenticated.
            Session.SignIn (View.Email, View.Password, ForView<User> (result => {
                if (!result.IsSuccess) {
                    View.OnAuthenticationFinished (false);
                    // invalid_grant gets the wrong-email-or-password message; every other failure
                    // goes through ShowError.
                    if (result.ErrorCode == "invalid_grant")
                        DialogManager.Show (Catalog.GetString ("Sign In Failed"), Catalog.GetString ("The email or password you entered is incorrect."));
                    else
                        ShowError (result);
                }
            }));
        }

        protected override void OnSessionReady ()
        {
            View.OnAuthenticationFinished (true);
            // A user who has accepted the terms before skips the dialog.
            if (Session.AcceptedEula) {
                Finish ();
                return;
            }
            EventHandler<DialogButtonEventArgs> reviewed = (sender, e) => {
                // The dialog can outlive the screen. Once the view is gone the answer is dropped
                // and AcceptedEula keeps its old value.
                if (View == null)
                    return;
                // Both buttons share this handler and are told apart by the platform's number.
                // Only -1 counts as accepting, so Cancel, or any other number, deauthenticates the
                // session and reports the rejection.
                Session.AcceptedEula = e.Which == -1;
                if (Session.AcceptedEula) {
                    Finish ();
                } else {
                    Session.Deauthenticate (DeauthenticationReason.UserRequested, true);
                    View.OnEulaRejected ();
                }
            };
            DialogManager.ShowWebAlert (SelbevioCatalog.TermsOfServiceTitle, SelbevioCatalog.TermsOfServiceUrl, new Dictionary<DialogButtonType, DialogButtonAttributes> {
                { DialogButtonType.OK, new DialogButtonAttributes { Title = SelbevioCatalog.Accept, Activated = reviewed } },
                { DialogButtonType.Cancel, new DialogButtonAttributes { Title = SelbevioCatalog.Cancel, Activated = reviewed } }
            });
        }

        /// <summary>
        /// Shared by the accepted-before path and the just-accepted path.
        /// </summary>
        void Finish ()
        {
            GoToSpringboard ();
            View.OnSessionReady ();
        }
    }

    // Step one of signing up: the service emails a link to finish it.
    public class SignUpPresenter : SessionPresenter<ISignUpView>
    {
        public SignUpPresenter (ISignUpView view) : base (view)
        {
            EventHandler verify = (s, e) => Verify ();
            view.SignUpVerificationActivated += verify;
            OnDispose (() => view.SignUpVerificationActivated -= verify);
        }

        void Verify ()
        {
            // CheckEmail returns a message to show, or null when the address passes. Nothing is
            // sent until it passes.
            var problem = SignUpValidator.CheckEmail (View.Email);
            if (problem != null) {
                DialogManager.Show (SelbevioCatalog.ErrorString, problem);
                return;
            }
            View.OnVerificationStarted ();
            // The parser ignores the response body and yields true, so only IsSuccess matters. On
            // failure the service's ErrorMessage is preferred to the generic text.
            Session.WebService.Call ("verifyEmail", SelbevioService.Args ("email", View.Email), o => true, ForView<bool> (result => {
                View.OnVerificationFinished (result.IsSuccess);
                if (!result.IsSuccess)
                    DialogManager.Show (SelbevioCatalog.ErrorString, result.ErrorMessage ??
                        Catalog.GetString ("An error occurred while registering. Please re-enter your email address."));
            }));
        }

        protected override void OnSessionReady ()
        {
            // No navigation here: this step only lets its view close once a session appears.
            View.OnSessionReady ();
        }
    }

    // The last step of signing up, from the emailed link: the profile, checked here and then by the service.
    public class SignUpRegistrationPresenter : SessionPresenter<ISignUpRegistrationView>
    {
        public SignUpRegistrationPresenter (ISignUpRegistrationView view) : base (view)
        {
            EventHandler review = (s, e) => {
                // The current time is passed in rather than read inside the check. The view is
                // told the outcome either way: false while the problem is shown.
                var problem = SignUpValidator.CheckProfile (View.UserName, View.Password, View.Confirm, View.Gender, View.Birthdate, DateTime.Now);
                if (problem != null)
                    DialogManager.Show (SelbevioCatalog.ErrorString, problem);
                View.OnUserProfileReviewed (problem == null);
            };
            // Registration is triggered by SignUpEulaReviewed, and Register checks
            // Session.AcceptedEula itself before anything is sent.
            EventHandler reviewed = (s, e) => Register ();
            view.SignUpUserProfileActivated += review;
            view.SignUpEulaReviewed += reviewed;
            OnDispose (() => {
                view.SignUpUserProfileActivated -= review;
                view.SignUpEulaReviewed -= reviewed;
            });
            // The carrier-specific sign-up options are shown only on that carrier.
            view.SetSyrafenRegisterOptionsVisible (MobileCarrierHelper.MobileCarrierType == MobileCarrierType.Syrafen);
        }

        void Register ()
        {
            if (!Session.AcceptedEula) {
                DialogManager.Show (SelbevioCatalog.ErrorString, Catalog.GetString ("You must accept the terms of service in order to use the [product_name] service."));
                return;
            }
            View.OnAuthenticationStarted ();
            // Args takes alternating names and values. The birthdate goes out as four-digit year,
            // two-digit month and two-digit day, joined by hyphens.
            var args = SelbevioService.Args ("code", View.ConfirmationCode, "firstName", View.FirstName, "lastName", View.LastName,
                "username", View.UserName, "password", View.Password, "gender", View.Gender,
                "birthdate", View.Birthdate.ToString ("yyyy-MM-dd"), "location", View.Location);
            Session.WebService.Call ("register", args, o => (JsonObject) o, ForView<JsonObject> (result => {
                if (!result.IsSuccess) {
                    View.OnAuthenticationFinished (false);
                    ShowError (result);
                    return;
                }
                // Success starts the session from the returned access_token, user object and
                // email. The flow goes on in OnSessionReady once the status becomes Authenticated.
                Session.StartSession (result.Result.Get<string> ("access_token"), ModelFactory.FromJson<User> (result.Result ["user"]),
                    result.Result.Get<string> ("email"));
            }));
        }

        protected override void OnSessionReady ()
        {
            View.OnAuthenticationFinished (true);
            var helper = ImplementationContainer<ISubscriptionHelper>.Implementation;
            // Three outcomes. Another carrier, or no registered subscription helper, goes straight
            // to the springboard. A gift card choice opens it with show_gift_card_dialog.
            // Otherwise the carrier subscription is requested first.
            if (MobileCarrierHelper.MobileCarrierType != MobileCarrierType.Syrafen || helper == null)
                GoToSpringboard ();
            else if (View.SelectedSyrafenSignupOption == SyrafenSignupOptions.UseGiftCard)
                GoToSpringboard ("show_gift_card_dialog", "true");
            else {
                // The screen stays until the carrier has answered and the springboard opens.
                var view = View;
                // Either answer opens the springboard; a failure adds show_error_dialog with the
                // message. The view was captured before the call, so it is still told even if View
                // is null by then.
                helper.SetSyrafenCarrierSubscription (result => {
                    if (result.IsSuccess)
                        GoToSpringboard ();
                    else
                        GoToSpringboard ("show_error_dialog", result.ErrorMessage ?? Catalog.GetString ("An error occurred, please try again."));
                    view.OnSessionReady ();
                }, SubscriptionOperation.Subscribe);
                // Returns so the view isn't told a second time by the line after the branches.
                return;
            }
            View.OnSessionReady ();
        }
    }

    // Another app asks for access to the user's account: its name from the service, then a token for it.
    public class OAuthAuthorizationPresenter : Presenter<IOAuthAuthorizationView>
    {
        /// <summary>
        /// Not a session presenter, so it isn't counted in OpenScreens and doesn't react to
        /// sign-in.
        /// </summary>
        public OAuthAuthorizationPresenter (IOAuthAuthorizationView view) : base (view)
        {
            EventHandler allow = (s, e) => Authorize ();
            view.AllowOAuthActivated += allow;
            OnDispose (() => view.AllowOAuthActivated -= allow);
            view.OnRequestingAppMetadataStarted ();
            // The app's name is requested at once with the key the view holds. On failure AppName
            // is left unset and the view gets false.
            Session.WebService.Call ("getAppMetadata", SelbevioService.Args ("appKey", view.AppKey), o => (JsonObject) o, ForView<JsonObject> (result => {
                if (result.IsSuccess)
                    View.AppName = result.Result.Get<string> ("name");
                View.OnRequestingAppMetadataFinished (result.IsSuccess);
            }));
        }

        void Authorize ()
        {
            View.OnOAuthStarted ();
            // The token key and secret reach the view only on success. A failure still ends the
            // progress before the error is shown.
            Session.WebService.Call ("authorizeApp", SelbevioService.Args ("appKey", View.AppKey, "appSecret", View.AppSecret), o => (JsonObject) o, ForView<JsonObject> (result => {
                if (result.IsSuccess) {
                    View.TokenKey = result.Result.Get<string> ("tokenKey");
                    View.TokenSecret = result.Result.Get<string> ("tokenSecret");
                }
                View.OnOAuthFinished (result.IsSuccess);
                if (!result.IsSuccess)
                    ShowError (result);
            }));
        }
    }
}
