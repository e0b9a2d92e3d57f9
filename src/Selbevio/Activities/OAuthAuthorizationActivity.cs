/*
 * Consent screen that third-party apps start by intent to get an access token for the signed-in
 * account. OnCreate reads the app key and secret extras and ends at once with the rejected result
 * if either is empty or no session is signed in. Otherwise it shows the consent layout and adds an
 * OAuthAuthorizationPresenter, which reports progress through the On* callbacks that switch the
 * ViewFlipper between pages. On success the token key and secret go back under the same extra
 * names with result 100; the other exits return 101. NoHistory keeps the screen off the back
 * stack.
 */
using System;
using System.Text;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Widget;

using Vernacular;

using Selbevio.Data;
using Selbevio.HTTP;
using Selbevio.Localization;
using Selbevio.UI;
using Selbevio.UI.Presenters;
using Selbevio.UI.Views;

namespace Selbevio.Activities
{
  [Activity (Label = "@string/authorize_app",
    ConfigurationChanges = ConfigChanges.KeyboardHidden|ConfigChanges.Orientation|ConfigChanges.ScreenSize,
    WindowSoftInputMode = Android.Views.SoftInput.StateAlwaysHidden,
    NoHistory = true)]
  [IntentFilter (new String[] { "com.selbevio.android.ui.AUTHORIZE_THIRD_PARTY_APP" },
                 Categories = new String[] { "android.intent.category.DEFAULT" })]
  [IntentFilter (new String[] { "com.selbevio.android.ui.AUTHORISE_THIRD_PARTY_APP" },
                 Categories = new String[] { "android.intent.category.DEFAULT" })]
  public class OAuthAuthorizationActivity : BaseActivity, IOAuthAuthorizationView
  {
    private const String TAG = "OAuthAuthorizationActivity";
    private const String AUTHORIZATION_EXTRA_KEY = "extra.appkey";
    private const String AUTHORIZATION_EXTRA_SECRET = "extra.appsecret";
    // Custom result codes cast to Result in Finish(bool); a caller reads them as plain ints, 100
    // for accepted and 101 for rejected.
    private const int RESULT_AUTHORIZATION_REJECTED = 101;
    private const int RESULT_AUTHORIZATION_ACCEPTED = 100;
    // Set in OnCreate and cleared in OnDestroy; the callbacks treat null as meaning the screen is
    // gone or never got past the early exit.
    private ViewFlipper view_flipper;
    private Button allow_button;

    #region IOAuthAuthorizationView implementation

    // AppName, TokenKey and TokenSecret are never assigned in this class. They are read when the
    // consent text and the result intent are built, so they must be set from outside before then.
    public String AppName { get; set; }
    public String AppKey { get; set; }
    public String AppSecret { get; set; }
    public String TokenKey { get; set; }
    public String TokenSecret { get; set; }

    #endregion

    protected override void OnCreate (Bundle bundle)
    {
      base.OnCreate (bundle);

      AppKey = Intent.GetStringExtra (AUTHORIZATION_EXTRA_KEY);
      AppSecret = Intent.GetStringExtra (AUTHORIZATION_EXTRA_SECRET);

      // Returning before SetContentView means no presenter is created and view_flipper stays null.
      if (!Session.IsAuthenticated || string.IsNullOrEmpty (AppKey) || string.IsNullOrEmpty (AppSecret)) {
        Hyena.Log.Warning (TAG, "Attempting to authorize with authed={0}, IsNull(AppKey)={1}, IsNull(AppSecret)={2}",
          Session.IsAuthenticated, String.IsNullOrEmpty (AppKey), String.IsNullOrEmpty (AppSecret));
        Finish (false);
        return;
      }

      SetContentView (Resource.Layout.oauth_authorization);
      SetFooterVisible (false);

      view_flipper = FindViewById<ViewFlipper> (Resource.Id.view_flipper);
      allow_button = FindViewById<Button> (Resource.Id.allow_button);
      var deny_button = FindViewById<Button> (Resource.Id.deny_button);
      // Denying ends immediately with the rejected code and no data.
      deny_button.Click += ((sender, e) => { Finish (false); });

      var text_one = FindViewById<TextView> (Resource.Id.text_one);
      var text_two = FindViewById<TextView> (Resource.Id.text_two);
      var text_three = FindViewById<TextView> (Resource.Id.text_three);

      text_one.Text = Catalog.GetString ("You are signed in to [product_name] as:");
      text_two.Text = Catalog.GetString ("You should only allow applications that you trust to access your [product_name] account.");
      text_three.Text = Catalog.GetString ("You may revoke access at any time by visiting your Settings page at\n[website_url]");

      var email = FindViewById<TextView> (Resource.Id.email);
      email.Text = Session.Email;

      // Added only after allow_button is found, because the add accessor of AllowOAuthActivated
      // dereferences it without a null check.
      presenters.Add (new OAuthAuthorizationPresenter (this));
    }

    protected override void OnDestroy ()
    {
      // Nulling the flipper makes any later presenter callback return early instead of touching a
      // destroyed view.
      view_flipper = null;
      allow_button = null;
      AppKey = null;
      AppSecret = null;
      TokenKey = null;
      TokenSecret = null;

      base.OnDestroy ();
    }

    #region User Actions

    private void Finish (bool success, Intent data = null)
    {
      Result result = success ? (Result) RESULT_AUTHORIZATION_ACCEPTED : (Result) RESULT_AUTHORIZATION_REJECTED;

      SetResult (result, data);
      Finish ();
    }

    #endregion

    #region IOAuthAuthorizationView implementation

    public void OnRequestingAppMetadataStarted ()
    {
    }

    public void OnRequestingAppMetadataFinished (bool success)
    {
      // Null means OnCreate exited early or OnDestroy has already run.
      if (view_flipper == null) {
        return;
      }

      if (!success) {
        Toast.MakeText (this, Catalog.GetString ("Failed to get application metadata, aborting..."), ToastLength.Long).Show ();
        Finish (false);
        return;
      }

      var text_four = FindViewById<TextView> (Resource.Id.text_four);
      text_four.Text = Catalog.Format (Catalog.GetString ("The application \"{0}\" would like to access your [product_name] account.",
        "{0} is the name of a third party application using the Selbevio API"), AppName);

      // Child 1 is the page with the consent text; child 0 is shown while the OAuth request runs.
      view_flipper.DisplayedChild = 1;
    }

    public event EventHandler AllowOAuthActivated {
      add { allow_button.Click += value; }
      // The null check covers a removal after OnDestroy has cleared the button.
      remove { if (allow_button != null) allow_button.Click -= value; }
    }

    public void OnOAuthStarted ()
    {
      if (view_flipper == null) {
        return;
      }

      view_flipper.DisplayedChild = 0;
    }
    
    public void OnOAuthFinished (bool success)
    {
      if (view_flipper == null) {
        return;
      }

      // On failure the consent page comes back, so Allow can be pressed again.
      if (!success) {
        view_flipper.DisplayedChild = 1;
        return;
      }

      // The token is returned under the same extra names the caller used for its app key and
      // secret.
      Intent intent = new Intent();
      intent.PutExtra (AUTHORIZATION_EXTRA_KEY, TokenKey);
      intent.PutExtra (AUTHORIZATION_EXTRA_SECRET, TokenSecret);
      Finish (true, intent);
    }
    
    #endregion
  }
}
