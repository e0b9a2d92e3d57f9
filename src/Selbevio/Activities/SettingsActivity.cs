/*
 * Settings screen that serves as the view for a SettingsPresenter. OnCreate finds every widget in
 * the settings layout, wires the option context menus and the help button, and registers the
 * presenter last. The presenter then fills in account, connection, sync and streaming state
 * through the Set* methods and reports long operations through the On*Started/On*Finished pairs.
 * User actions leave the activity as events. Most events forward straight to a widget's Click,
 * while the setting choices, refresh and gift-card events keep private delegates that
 * OnContextItemSelected and OnResume raise themselves. Session supplies the current settings and
 * the subscription monitor, whose nag events OnResume may mute until OnStop.
 */
using System;

using Android.App;
using Android.Content;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Graphics.Drawables;
using Android.Content.PM;

using Vernacular;

using Selbevio.UI.Android;
using Selbevio.MobileCarrier;
using Selbevio.Player;
using Selbevio.Local;
using Selbevio.UI;

using Selbevio.UI.Views;
using Selbevio.UI.Presenters;
using Selbevio.Localization;

namespace Selbevio.Activities
{
	[Activity (Label = "@string/settings_title", LaunchMode = LaunchMode.SingleTop,
		ConfigurationChanges=(ConfigChanges.Orientation | ConfigChanges.Keyboard |
		ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize | ConfigChanges.SmallestScreenSize),
		WindowSoftInputMode=SoftInput.AdjustPan)]
	public class SettingsActivity : BaseActivity, ISettingsView
	{
		const string help_center_url = "http://help.selbevio.example/";
		const string TAG = "SettingsActivity";
		
		/// <summary>
		/// Overrides the base class flag to false for this screen.
		/// </summary>
		protected override bool InternetRequired {
			get {
				return false;
			}
		}
		
		/// <summary>
		/// Sync-complete icon loaded once in OnCreate. SetConnectionStatus reuses it for both the
		/// status text and the toggle button, and its height sizes the status text.
		/// </summary>
		Drawable synced_drawable;
		
		TextView account_type_view;
		TextView account_type_subtitle;
		TextView email_view;
		
		TextView stream_quality_status_view;
		
		TextView connection_status_view;
		Button toggle_connection_button;
		
		TextView auto_sync_status_view;
		
		ImageButton auto_sync_option_button;
		ImageButton high_quality_option_button;
		
		Button subscribe_button;
		Button gift_card_button;
		Button submit_log_button;
		
		View subscribe_progress_indicator;
		View gift_card_progress_indicator;
		View submit_log_progress_indicator;
		
		View terms_of_service_view;
		View privacy_policy_view;
		
		TextView subscription_fine_print;
		TextView company_address;
		
		/// <summary>
		/// True when this instance was recreated from saved state; it stops OnResume from raising
		/// the redeem dialog a second time.
		/// </summary>
		bool suppress_redeem_dialog;
		
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			this.SetContentView (Resource.Layout.settings);
			
			synced_drawable = Resources.GetDrawable (Resource.Drawable.sync_complete);
			
			account_type_view = FindViewById<TextView> (Resource.Id.account_type);
			account_type_subtitle = FindViewById<TextView> (Resource.Id.account_type_subtitle);
			email_view = FindViewById<TextView> (Resource.Id.email);
			
			stream_quality_status_view = FindViewById<TextView> (Resource.Id.stream_quality_status);
			
			connection_status_view = FindViewById<TextView> (Resource.Id.connection_status);
			
			toggle_connection_button = FindViewById<Button> (Resource.Id.toggle_connection);
			
			auto_sync_status_view = FindViewById<TextView> (Resource.Id.auto_sync_status);
			
			auto_sync_option_button = FindViewById<ImageButton> (Resource.Id.auto_sync_option);
			high_quality_option_button = FindViewById<ImageButton> (Resource.Id.high_quality_option);
			
			subscribe_button = FindViewById<Button> (Resource.Id.subscribe_button);
			subscribe_progress_indicator = FindViewById<View> (Resource.Id.subscribe_progress_indicator);
			
			gift_card_progress_indicator = FindViewById<View> (Resource.Id.gift_card_progress_indicator);
			
			submit_log_progress_indicator = FindViewById<View> (Resource.Id.submit_log_progress_indicator);

			terms_of_service_view = FindViewById<View> (Resource.Id.terms_of_service);
			privacy_policy_view = FindViewById<View> (Resource.Id.privacy_policy);
			
			gift_card_button = FindViewById<Button> (Resource.Id.gift_card_button);
			subscription_fine_print = FindViewById<TextView> (Resource.Id.subscription_fine_print);
			
			company_address = FindViewById<TextView> (Resource.Id.company_address);
			
			// Needs synced_drawable to be loaded first. The status text gets the intrinsic height
			// of the icon that SetConnectionStatus may attach to it.
			connection_status_view.SetHeight (synced_drawable.IntrinsicHeight);
			
			submit_log_button = FindViewById<Button> (Resource.Id.submit_log_button);
			
			// Both option buttons get context menus, and a plain click opens them too.
			// OnCreateContextMenu tells the two apart by comparing the view.
			RegisterForContextMenu (auto_sync_option_button);
			RegisterForContextMenu (high_quality_option_button);
			
			auto_sync_option_button.Click += delegate {
				this.OpenContextMenu (auto_sync_option_button);
			};
			high_quality_option_button.Click += delegate {
				this.OpenContextMenu (high_quality_option_button);
			};
			
	        var component = new ComponentName(this, this.Class);
	        var info = PackageManager.GetPackageInfo(component.PackageName, 0);
	
	        var version = info.VersionName;
	        var version_template = @"{0} is the version number";
	        var version_message = Catalog.Format(Catalog.GetString ("Version {0}", version_template), version);
	        var message = version_message + " - " + Partner.CopyrightMessage;
	        var display = FindViewById<TextView> (Resource.Id.licensing_message);
	        display.Text = message;
			
			company_address.Text = "Selbevio, Inc. P.O. Box 1000, Springfield, ST 00000";
			var help_center_button = this.FindViewById<View> (Resource.Id.help_center);
			
			help_center_button.Click += delegate {
				// open help center
				var uri = Android.Net.Uri.Parse (help_center_url);
				var browserIntent = new Intent (Intent.ActionView, uri);
				this.StartActivity (browserIntent);
			};
			
			HeaderView.SetTitle (Catalog.GetString ("Settings"));
			
			// Reset on every create. A non-null bundle exists only after OnSaveInstanceState has
			// run, and that always stores true.
			suppress_redeem_dialog = false;
			if (savedInstanceState != null && savedInstanceState.GetBoolean ("suppress_redeem_dialog"))
				suppress_redeem_dialog = true;
			
			// Applies only for one carrier type. The fine print and address are shown, and the
			// localized text's %(strong) and %(endStrong) markers become <b> and </b>.
			// Html.FromHtml then renders the trial sentence in bold.
			if (MobileCarrierHelper.MobileCarrierType == MobileCarrierType.Syrafen) {
				string subscription_message_template = 
					"please be careful to preserve the %(strong) tags";
				string subscription_message = 
					Catalog.GetString ("%(strong)Try free for 30 days.%(endStrong) $9.99/month + sales tax billed to your SYRAFEN account when free trial ends. Cancel any time.", subscription_message_template);
				subscription_message = subscription_message.Replace ("%(strong)", "<b>");
				subscription_message = subscription_message.Replace ("%(endStrong)", "</b>");
				subscription_fine_print.SetText (Html.FromHtml (subscription_message), TextView.BufferType.Spannable);	
				subscription_fine_print.Visibility = ViewStates.Visible;
				company_address.Visibility = ViewStates.Visible;
			}
			
			// Registered after every widget field is assigned, because the public event accessors
			// below attach handlers to those widgets.
			presenters.Add (new SettingsPresenter (this));
		}

		protected override void OnSaveInstanceState (Bundle outState)
		{
			base.OnSaveInstanceState (outState);
			
			// Always stores true, not the current value, so any recreated instance suppresses the
			// redeem dialog in OnResume.
			outState.PutBoolean ("suppress_redeem_dialog", true);
		}
		
		/// <summary>
		/// Maps the stored setting to the menu item that should appear checked. An unlisted value
		/// gives -1, which matches no item, so OnCreateContextMenu checks nothing.
		/// </summary>
		int MenuResourceForAutoSyncSetting (AutoSyncSetting setting)
		{
			switch (setting) {
			case AutoSyncSetting.Network:
				return Resource.Id.sync_automatically;
			case AutoSyncSetting.Wifi:
				return Resource.Id.sync_only_on_wifi;
			case AutoSyncSetting.Off:
				return Resource.Id.dont_sync_automatically;
			default:
				return -1;
			}
		}
		
		/// <summary>
		/// The same mapping for the high-quality streaming setting, again returning -1 for any
		/// other value.
		/// </summary>
		int MenuResourceForHighQualitySetting (HighQualityStreamSetting setting)
		{
			switch (setting) {
			case HighQualityStreamSetting.Network:
				return Resource.Id.on_wifi_and_cellular;
			case HighQualityStreamSetting.Wifi:
				return Resource.Id.on_wifi_only;
			case HighQualityStreamSetting.Off:
				return Resource.Id.off;
			default:
				return -1;
			}
		}
		
		/// <summary>
		/// Any view other than the auto-sync button gets the high-quality menu, since only the two
		/// option buttons are registered. The item matching the current Session value is checked
		/// before the menu shows.
		/// </summary>
		public override void OnCreateContextMenu (IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo)
		{
			base.OnCreateContextMenu (menu, v, menuInfo);
			
			int menu_id = 0;
			string title = null;
			int item_id;
			
			if (v == auto_sync_option_button) {
				title = Catalog.GetString ("Sync Automatically");
				menu_id = Resource.Menu.auto_sync_menu;
				item_id = MenuResourceForAutoSyncSetting (Session.EnableAutoSyncing);
			} else {
				title = Catalog.GetString ("Stream High-Quality Audio");
				menu_id = Resource.Menu.high_quality_menu;
				item_id = MenuResourceForHighQualitySetting (Session.EnableHighQualityStreams);
			}
			
			MenuInflater.Inflate (menu_id, menu);
			menu.SetHeaderTitle (new Java.Lang.String (title));
			
			var item = menu.FindItem (item_id);
			if (item != null)
				item.SetChecked (true);
		}
		
		public override bool OnContextItemSelected (IMenuItem item)
		{
			// Starts from both current Session values and changes only the one the chosen item
			// belongs to, so each handler receives a complete setting. For example, picking the
			// Wi-Fi-only quality item sends Wifi to the quality handler and the unchanged sync
			// value to the sync handler.
			var high_quality_setting = Session.EnableHighQualityStreams;
			var auto_sync_setting = Session.EnableAutoSyncing;
			
			switch (item.ItemId) {
			case Resource.Id.sync_automatically:
				auto_sync_setting = AutoSyncSetting.Network;
				break;
			case Resource.Id.dont_sync_automatically:
				auto_sync_setting = AutoSyncSetting.Off;
				break;
			case Resource.Id.sync_only_on_wifi:
				auto_sync_setting = AutoSyncSetting.Wifi;
				break;
			case Resource.Id.on_wifi_and_cellular:
				high_quality_setting = HighQualityStreamSetting.Network;
				break;
			case Resource.Id.off:
				high_quality_setting = HighQualityStreamSetting.Off;
				break;
			case Resource.Id.on_wifi_only:
				high_quality_setting = HighQualityStreamSetting.Wifi;
				break;
			default:
				// An item id outside the two menus throws instead of returning false.
				throw new ArgumentOutOfRangeException ("Context menu item id is not supported");
			}
			
			item.SetChecked (true);
			
			// Each delegate is copied before its null check, so a handler removed in between
			// cannot cause a call on null. Both handlers fire on every choice, even when only one
			// setting changed.
			var high_quality_handler = high_quality_stream_setting_chosen;
			if (high_quality_handler != null)
				high_quality_handler (this, high_quality_setting);
			
			var auto_sync_handler = auto_sync_setting_chosen;
			if (auto_sync_handler != null)
				auto_sync_handler (this, auto_sync_setting);
			
			return true;
		}
		
		/// <summary>
		/// Started and Finished call the same toggle, so each pair must arrive in order. The first
		/// call swaps the button for its progress indicator, and the second swaps it back; the
		/// success flag is not used.
		/// </summary>
		public void OnGiftCardApplyStarted ()
		{
			ToggleGiftCardButtonProgress ();
		}
		
		public void OnGiftCardApplyFinished (bool success)
		{
			ToggleGiftCardButtonProgress ();
		}
		
		public void OnSubscribeStarted ()
		{
			ToggleSubscribeButtonProgress ();
		}
		
		public void OnSubscribeFinished (bool success)
		{
			ToggleSubscribeButtonProgress ();
		}
		
		/// <summary>
		/// Pairs with OnStartMobileTrialFinished, which toggles back and then hides both the
		/// subscribe button and its indicator.
		/// </summary>
		public void OnStartMobileTrialStarted ()
		{
			ToggleSubscribeButtonProgress ();
		}

		protected override void OnResume ()
		{
			base.OnResume ();
			
			// Only an intent carrying a show_redeem_dialog extra mutes the subscription monitor's
			// nag events. That intent also raises the gift-card handlers as if the button were
			// clicked, unless this instance was restored from saved state.
			if (Intent.Extras != null && Intent.Extras.ContainsKey ("show_redeem_dialog")) {
				Session.SubscriptionMonitor.SuppressNagEvents = true;
				if (gift_card_activated != null) {
					if (!suppress_redeem_dialog)
						gift_card_activated (this, EventArgs.Empty);
				}
			}
			
			// Raised on every resume, whatever the intent holds.
			if (refresh_needed != null)
				refresh_needed (this, EventArgs.Empty);
		}

		protected override void OnStop ()
		{
			base.OnStop ();
			
			// Clears the muting from OnResume. It is cleared on every stop, even when OnResume
			// never set it.
			Session.SubscriptionMonitor.SuppressNagEvents = false;
		}
		
		public void OnStartMobileTrialFinished (bool success, string message)
		{
			// A message from the caller takes priority. Without one, success selects the
			// trial-started text and failure the error text.
			if (string.IsNullOrEmpty (message)) {
				if (success)
					message = Catalog.GetString ("Your trial of [product_name] mobile access starts now. Enjoy unlimited music on your mobile devices.");
				else
					message = Catalog.GetString ("An error occurred, please try again.");
			}
			
			DialogManager.Show (null, message, null, true);
			
			// Toggles back from the indicator first, then hides both views whatever the outcome,
			// so the subscribe option stays gone after any trial attempt.
			ToggleSubscribeButtonProgress ();
			
			subscribe_button.Visibility = ViewStates.Gone;
			subscribe_progress_indicator.Visibility = ViewStates.Gone;
		}
		
		/// <summary>
		/// Log submission sets visibility directly instead of toggling, so calling Started or
		/// Finished twice leaves the same state.
		/// </summary>
		public void OnSubmitLogStarted ()
		{
			submit_log_button.Visibility = ViewStates.Gone;
			submit_log_progress_indicator.Visibility = ViewStates.Visible;
		}
		
		public void OnSubmitLogFinished (bool success)
		{
			submit_log_button.Visibility = ViewStates.Visible;
			submit_log_progress_indicator.Visibility = ViewStates.Gone;
			
			// Success shows a thank-you message; failure replaces it with the error text.
			var message = Catalog.GetString ("Thank you for helping us troubleshoot and improve [product_name].");
			if (!success)
				message = Catalog.GetString ("An error occurred, please try again.");
			
			DialogManager.Show (null, message, true);
		}
		
		void ToggleSubscribeButtonProgress ()
		{
			ToggleButtonProgress (subscribe_button, subscribe_progress_indicator);
		}
		
		void ToggleGiftCardButtonProgress ()
		{
			ToggleButtonProgress (gift_card_button, gift_card_progress_indicator);
		}
		
		/// <summary>
		/// Decides by the button's visibility. A visible button means idle, so the indicator is
		/// shown and the button hidden; any other state restores the button. A button hidden
		/// elsewhere, such as by SetSubscribeButtonVisible(false), would be shown by the next
		/// toggle.
		/// </summary>
		void ToggleButtonProgress (Button button, View progressView)
		{
			if (button.Visibility != ViewStates.Visible) {
				progressView.Visibility = ViewStates.Gone;
				button.Visibility = ViewStates.Visible;
			} else {
				progressView.Visibility = ViewStates.Visible;
				button.Visibility = ViewStates.Gone;
			}
		}
		
		/// <summary>
		/// Forwards subscriptions straight to the widget's Click, so OnCreate must have assigned
		/// the widget before anyone subscribes.
		/// </summary>
		public event EventHandler ConnectionStatusToggleActivated {
			add {
				toggle_connection_button.Click += value;
			}
			remove {
				toggle_connection_button.Click -= value;
			}
		}
		
		/// <summary>
		/// Private copy of the gift-card subscribers, which lets OnResume call them without a
		/// click.
		/// </summary>
		event EventHandler gift_card_activated;
		/// <summary>
		/// Each handler is attached both to the button and to the private delegate, and removal
		/// takes it off both.
		/// </summary>
		public event EventHandler GiftCardButtonActivated {
			add {
				gift_card_button.Click += value;
				gift_card_activated += value;
			}
			remove {
				gift_card_button.Click -= value;
				gift_card_activated -= value;
			}
		}
		
		/// <summary>
		/// Backing delegate raised only by OnContextItemSelected; the public event just forwards
		/// add and remove.
		/// </summary>
		event Action<object, HighQualityStreamSetting> high_quality_stream_setting_chosen;
		public event Action<object, HighQualityStreamSetting> HighQualityStreamSettingChosen {
			add {
				this.high_quality_stream_setting_chosen += value;
			}
			remove {
				this.high_quality_stream_setting_chosen -= value;
			}
		}
		
		/// <summary>
		/// Backing delegate for the sync choice, raised alongside the quality delegate on every
		/// context menu pick.
		/// </summary>
		event Action<object,AutoSyncSetting> auto_sync_setting_chosen;
		public event Action<object,AutoSyncSetting> AutoSyncSettingChosen {
			add {
				this.auto_sync_setting_chosen += value;
			}
			remove {
				this.auto_sync_setting_chosen -= value;
			}
		}
		
		public void SetEmail (string email)
		{
			this.email_view.Text = email;
		}
		
		public void SetAccountType (string account_type, string subtitle)
		{
			this.account_type_view.Text = account_type;
			// A null or empty subtitle hides the line and returns early, leaving the old subtitle
			// text in place.
			if (string.IsNullOrEmpty (subtitle)) {
				account_type_subtitle.Visibility = ViewStates.Gone;
				return;
			} else {
				account_type_subtitle.Visibility = ViewStates.Visible;
			}
			account_type_subtitle.Text = subtitle;
		}
		
		public void SetHighQualityStreamSetting (HighQualityStreamSetting setting)
		{
			stream_quality_status_view.Text = SelbevioCatalog.GetHighQualityStreamSettingString (setting);
		}
		
		/// <summary>
		/// status_icon and toggle_icon each choose between the sync icon and no icon. The icon goes
		/// to the right of the status text and to the left of the toggle button. toggle_status is
		/// ignored when toggle_visible is false.
		/// </summary>
		public void SetConnectionStatus (bool status_icon, String status, bool toggle_visible, bool toggle_icon, string toggle_status)
		{
			connection_status_view.Text = status;
			if (toggle_visible) {
				toggle_connection_button.Visibility = ViewStates.Visible;
				toggle_connection_button.Text = toggle_status;
			} else {
				toggle_connection_button.Visibility = ViewStates.Gone;
			}
			var status_drawable = status_icon ? synced_drawable : null;
			var toggle_drawable = toggle_icon ? synced_drawable : null;
			connection_status_view.SetCompoundDrawablesWithIntrinsicBounds (null, null, status_drawable, null);
			toggle_connection_button.SetCompoundDrawablesWithIntrinsicBounds (toggle_drawable, null, null, null);
		}
		
		public void SetAutoSyncStatus (AutoSyncSetting setting)
		{
			auto_sync_status_view.Text = SelbevioCatalog.GetAutoSyncStatusString (setting);
		}
		
		public void SetSubscribeButtonVisible (bool visible)
		{
			// The fine print shares the button's visibility. The indicator is forced hidden so
			// that, when visible, the next ToggleButtonProgress starts from the idle state.
			subscription_fine_print.Visibility = subscribe_button.Visibility = (visible ? ViewStates.Visible : ViewStates.Gone);
			subscribe_progress_indicator.Visibility = ViewStates.Gone;
		}
		
		public void SetGiftCardButtonEnabled (bool enabled)
		{
			gift_card_button.Enabled = enabled;
		}
		
		public void SetSubscribeButtonTitle (string title)
		{
			subscribe_button.Text = title;
		}
		
		public event EventHandler SubscribeButtonActivated {
			add {
				subscribe_button.Click += value;
			}
			remove {
				subscribe_button.Click -= value;
			}
		}
		
		public event EventHandler TermsOfServiceActivated {
			add {
				terms_of_service_view.Click += value;
			}
			remove {
				terms_of_service_view.Click -= value;
			}
		}
		
		public event EventHandler PrivacyPolicyActivated {
			add {
				privacy_policy_view.Click += value;
			}
			remove {
				privacy_policy_view.Click -= value;
			}
		}
		
		/// <summary>
		/// Raised from OnResume on every resume; the public event only forwards add and remove.
		/// </summary>
		event EventHandler refresh_needed;
		public event EventHandler RefreshNeeded {
			add {
				refresh_needed += value;
			}
			remove {
				refresh_needed -= value;
			}
		}
		
		/// <summary>
		/// Forwards clicks only. The button and indicator are swapped through OnSubmitLogStarted
		/// and OnSubmitLogFinished, not here.
		/// </summary>
		public event EventHandler SubmitLogActivated {
			add {
				submit_log_button.Click += value;
			}
			remove {
				submit_log_button.Click -= value;
			}
		}
	}
}
