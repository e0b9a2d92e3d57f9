/*
 * Shows an email and password form, hands the entered credentials to a sign-in presenter and
 * reflects its progress on screen. OnCreate looks up the views and keeps the sign-in button
 * enabled only while both fields hold text. It sends both a button tap and the keyboard Done
 * action into the private signin_activated event, which the presenter subscribes to through
 * SignInActivated. The presenter then reads Email and Password and calls back into the ISignInView
 * methods to lock the form, unlock it, finish the activity or leave the app. The view fields are
 * set in OnCreate and cleared in OnDestroy, so late callbacks must check for null.
 */
using System;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;

using Selbevio.UI;
using Selbevio.UI.Views;
using Selbevio.UI.Presenters;

namespace Selbevio.Activities
{
	/// <summary>
	/// The activity handles rotation and keyboard changes itself, so it is not recreated and the
	/// typed text and field references survive.
	/// </summary>
	[Activity (Label = "@string/sign_in", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Keyboard | Android.Content.PM.ConfigChanges.KeyboardHidden )]
	public class SignInActivity : BaseActivity, ISignInView
	{
		/// <summary>
		/// When the launching intent carries this key, OnCreate shows the logged-out message after
		/// the form is set up.
		/// </summary>
		public const string SHOW_PLAYING_ELSEWHERE_POPUP_EXTRA = "showPlayingElsewhereMsg";
		
		/// <summary>
		/// Overridden to false because this is the screen where the user obtains a session.
		/// </summary>
		protected override bool AuthenticationRequired {
			get { return false; }
		}
		
		private Button signin_button;
		private EditText signin_email;
		private EditText signin_password;
		private LinearLayout signin_progress;
		
		protected override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			
			SetContentView(Resource.Layout.signin);

            HeaderView.SetHeaderButton(HeaderButton.Back);
            HeaderView.HeaderButtonActivated += (sender, e) =>
            {
                this.Finish();
            };
			
			signin_button   = FindViewById<Button>(Resource.Id.signin_button);
			signin_email    = FindViewById<EditText>(Resource.Id.signin_email);
			signin_password = FindViewById<EditText>(Resource.Id.signin_password);
			signin_progress = FindViewById<LinearLayout>(Resource.Id.signin_progress);

			signin_password.SetTypeface(Typeface.Default, TypefaceStyle.Normal);

			// Shared by both fields: for example, email "a@b" with an empty password leaves the
			// button disabled until a password character is typed.
			EventHandler<Android.Text.TextChangedEventArgs> OnTextChangedListener = delegate
			{
				signin_button.Enabled = Email.Length > 0 && Password.Length > 0;
			};
			
			signin_email   .TextChanged += OnTextChangedListener;
			signin_password.TextChanged += OnTextChangedListener;
			
			// listen for the done action on the password entry field
			InputMethodManager input_manager = (InputMethodManager) this.GetSystemService(Context.InputMethodService);  
            signin_password.EditorAction += delegate (object o, TextView.EditorActionEventArgs args) { 
           		// Only Done submits, and only when someone has subscribed; every other action is
           		// reported unhandled so the editor's default handling still runs.
           		if (signin_activated != null && args.ActionId == Android.Views.InputMethods.ImeAction.Done)
				{
					input_manager.HideSoftInputFromWindow(signin_button.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.NotAlways);
					signin_activated(this, null);
					args.Handled = true;
				}
				else
					args.Handled = false;
			};		
			
			// listen for taps on the sign in button
			signin_button.Click += delegate
			{
				input_manager.HideSoftInputFromWindow(signin_button.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.NotAlways); 
				if (signin_activated != null)
				{
					signin_activated(this, null);
				}
			};
			
			// tie up presenter
			presenters.Add(new SignInPresenter(this));
			
			// set initial ready state
			OnTextChangedListener(this, null);

			if (Intent.HasExtra(SHOW_PLAYING_ELSEWHERE_POPUP_EXTRA)) {
				DialogManager.Show (null, Vernacular.Catalog.GetString ("You have been logged out because you started playing from another location. You can resume from this location by logging in again."));
			}
		}
		
		protected override void OnDestroy()
		{
			base.OnDestroy();
			
			signin_button   = null;
			signin_email    = null;
			signin_password = null;
			signin_progress = null;
		}
		
		protected override void OnResume()
        {
            base.OnResume();
            HeaderView.HeaderMode = HeaderViewMode.LoggedOut;
        }

		#region ISignInView implementation
		/// <summary>
		/// Goes to the home screen and then kills its own process, so declining the EULA exits the
		/// app rather than returning to this form.
		/// </summary>
		public void OnEulaRejected()
		{
			Intent intent = new Intent(Intent.ActionMain);
			intent.AddCategory(Intent.CategoryHome);
			StartActivity (intent);
			Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
		}
		
		public void OnSessionReady()
		{
			Finish();
		}
		
		/// <summary>
		/// Hides the keyboard and swaps the button for the progress row, disabling both fields so
		/// the credentials cannot change while the request runs.
		/// </summary>
		public void OnAuthenticationStarted()
		{
			InputMethodManager input_manager = (InputMethodManager) this.GetSystemService(Context.InputMethodService);  
            input_manager.HideSoftInputFromWindow(signin_button.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.NotAlways); 
			signin_button.Visibility = ViewStates.Gone;
			signin_progress.Visibility = ViewStates.Visible;
			signin_email.Enabled = false;
			signin_password.Enabled = false;
		}
		
		public void OnAuthenticationFinished(bool success)
		{
			// if signin_progress is null, then assume we've been destroyed and just abort
			if (signin_progress == null)
			{
				return;
			}
			
			// On success only the spinner is hidden; the button stays gone and the fields stay
			// disabled.
			signin_progress.Visibility = ViewStates.Invisible;
			if (!success)
			{
				signin_email.Enabled = true;
				signin_password.Enabled = true;
				signin_button.Visibility = ViewStates.Visible;
			}
		}
		
		/// <summary>
		/// Explicit accessors wrap the private event so the handlers in OnCreate can null-check it
		/// and raise it directly.
		/// </summary>
		public event EventHandler SignInActivated
		{
			add { signin_activated += value; }
			remove { signin_activated -= value; }
		}
		
		private event EventHandler signin_activated;
		
		/// <summary>
		/// Email and Password read the live text of the views, so they throw a
		/// NullReferenceException once OnDestroy has cleared the fields.
		/// </summary>
		public string Email {
			get { return signin_email.Text; }
			set { signin_email.Text = value; }
		}
		
		public string Password {
			get { return signin_password.Text; }
			set { signin_password.Text = value; }
		}
		
		#endregion
	}
}
