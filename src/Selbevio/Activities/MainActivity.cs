/*
 * Serves as both launcher and handler for http links to the app's host. It sanitizes the incoming
 * URL and picks a destination. When signed out, registration or account-creation links open
 * sign-up with the code taken from the path. When signed in, change-subscription links reload the
 * current user and then open settings, and other paths are resolved by the web service and routed
 * by object type. did_launch records that navigation started, so OnResume finishes this activity.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Hyena;

using Selbevio.Data;
using Selbevio.Net;
using Selbevio.Net.Secret;
using Selbevio.Player;
using Selbevio.UI;
using Selbevio.UI.Views;
using Selbevio.Util;

namespace Selbevio.Activities
{
	[Activity (MainLauncher = true, Label = "Partner Selbevio", Theme = "@style/Theme.SelbevioSplash.Oi", Icon = "@drawable/theme_oi_launcher_icon", ConfigurationChanges = ConfigChanges.Keyboard | ConfigChanges.KeyboardHidden | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize, WindowSoftInputMode = SoftInput.AdjustPan)]
	[IntentFilter (new [] { Intent.ActionView }, Categories = new [] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "http", DataHost = "selbevio.example")]
	public class MainActivity : BaseActivity
	{
		private const string TAG = "MainActivity";

		private bool did_launch;

		protected override void OnCreate (Bundle bundle)
		{	
			base.OnCreate (bundle);

			did_launch = false;

			string url = this.Intent.DataString;

			if (url != null) {
				Log.Info (TAG, "Launched with url: {0}", url);

				url = UrlSanitizer.Sanitize (url);

				Log.Info (TAG, "Cleaned URL to handle: {0}", url);
				
				if ((url.StartsWith ("/register/") || url.StartsWith ("/accounts/create/")) && !Session.IsAuthenticated) {
					string confirmationCode = null;

					if (url.StartsWith ("/register/")) {
						// The capture group takes the path segment after the prefix up to the next
						// slash: "/register/abc/x" yields "abc", and "/register/" yields an empty
						// code.
						confirmationCode = Regex.Match (url, @"/register/([^/]*)").Result ("$1");
					} else {
						confirmationCode = Regex.Match (url, @"/accounts/create/([^/]*)").Result ("$1");
					}

					var extras = new Dictionary<string, string> () {
						{ "Selbevio.Activities.SignUpActivity.CONFIRMATION_CODE", confirmationCode }
					};

					NavigationManager.Navigate (typeof (ISignUpRegistrationView), extras);
					did_launch = true;
				} else if (url.StartsWith ("/change-subscription/") && Session.IsAuthenticated) {
					Session.ReloadCurrentUser (delegate (User user) {
						NavigationManager.Navigate (typeof (ISettingsView));
					});

					did_launch = true;
				} else if (url.Length > 1 && url.StartsWith ("/") && Session.IsAuthenticated) {
					// This path returns early and finishes itself in the callback, and did_launch
					// stays false until Navigate runs there.
					Session.WebService.GetObjectFromUrl (r => {
						Navigate (r.Result);
						Finish ();
					}, url);

					return;
				}
			}

			if (!did_launch) {
				Navigate (null);
			}
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			
			if (did_launch) {
				Finish ();
			}
		}

		private void Navigate (ObjectModel item)
		{
			// With a null item or an unlisted type, the destination depends only on sign-in state;
			// the type checks below override it.
			Type type = Session.IsAuthenticated ? typeof (ISpringboardView) : typeof (IIntroView);

			if (item is Artist) {
				type = typeof (IArtistView);
			} else if (item is Album || item is Playlist) {
				type = typeof (ISourceListView);
			} else if (item is Track) {
				type = typeof (IPlayerView);
				// The track is loaded into the player before the player view is opened.
				SelbevioPlayerFrontend.Load (item as Track);
			} else if (item is User) {
				type = typeof (IUserView);
			}

			NavigationManager.Navigate (type, item);

			did_launch = true;
		}
	}
}
