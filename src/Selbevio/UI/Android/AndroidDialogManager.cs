/*
 * Shows Android alert, spinner and web-page dialogs, with at most one dialog held in the dialog
 * field and shown at a time. When no activity is set, Show and ShowWebAlert store the request in
 * held_dialog under the monitor lock, and assigning CurrentActivity replays it. Each shown
 * dialog's parameters go into current_dialog_info so Redisplay can rebuild it after Hide. Purge or
 * a button press clears that record. CreateDialog builds the buttons and optional text inputs used
 * by both alert kinds, and ShowDialog dismisses any previous dialog before handing Show to the
 * main thread.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Content;
using Android.Widget;
using Android.Webkit;
using Android.Views.Animations;

namespace Selbevio.UI.Android
{
	class AndroidDialogManager : DialogManagerImplementationBase
	{
		/// <summary>
		/// The dialog on screen: set by ShowDialog, then dismissed and nulled by Hide.
		/// </summary>
		private Dialog dialog;

		/// <summary>
		/// Parameters of the last shown dialog, read by Redisplay; Purge and every button handler
		/// built by WrapButtonEventHandler set it to null.
		/// </summary>
		private DialogInfo current_dialog_info;
		public override DialogInfo CurrentDialogInfo {
			get { return current_dialog_info; }
		}

		/// <summary>
		/// Only one pending request is kept, so a second request made while no activity is set
		/// replaces the first.
		/// </summary>
		private DialogInfo held_dialog = null;

		private Activity current_activity;
		public Activity CurrentActivity {
			get { return this.current_activity; }
			// The replay runs inside the lock; C# locks are reentrant, so the lock on monitor
			// taken again inside Show or ShowWebAlert does not block. Assigning the same activity
			// again still replays a held request.
			set {
				lock (monitor) {
					if (this.current_activity != value) {
						this.current_activity = value;
					}
					if (held_dialog != null) {
						// The held record's Message slot carries the URL for web alerts, so they
						// go back through ShowWebAlert.
						if (held_dialog.DialogType == DialogType.WebAlert)
							ShowWebAlert (held_dialog.Title, held_dialog.Message, held_dialog.Buttons);
						else
							Show (held_dialog.Title, held_dialog.Message, held_dialog.Buttons, held_dialog.InputFields, held_dialog.CanCancel);
						// Cleared after replay so the request is shown once.
						held_dialog = null;
					}
				}
			}
		}

		public override void Show (string title, string message, IDictionary<DialogButtonType, DialogButtonAttributes> buttons, IList<DialogInputField> input_fields, bool canCancel)
		{
			// The lock covers only the activity check and the hold, not the dialog building below.
			lock (monitor) {
				if (current_activity == null) {
					held_dialog = new DialogInfo (DialogType.Alert, title, message, buttons, input_fields, canCancel);
					return;
				}
			}

			var builder = new AlertDialog.Builder (current_activity);
			builder.SetTitle (title);
			builder.SetMessage (message);
			builder.SetCancelable (canCancel);
			current_dialog_info = new DialogInfo (DialogType.Alert, title, message, buttons, input_fields, canCancel);
			CreateAndShowDialog (builder, buttons, input_fields);
		}
		
		/// <summary>
		/// Unlike Show, a request made with no activity is dropped rather than held.
		/// </summary>
		public override void ShowProgress (string title)
		{
			if (current_activity == null) return;
			
			ProgressDialog dialog = new ProgressDialog (current_activity);
			dialog.SetProgressStyle (ProgressDialogStyle.Spinner);
			dialog.SetMessage (title);
			dialog.SetCancelable (false);
			
			// Redisplay rebuilds a progress dialog from the title alone; the other recorded values
			// are not used for it.
			current_dialog_info = new DialogInfo (DialogType.Progress, title, null, null, null, true);
			ShowDialog (dialog);
		}
		
		public override void ShowProgress (string title, int progress)
		{
		}
		
		/// <summary>
		/// Dismisses the dialog and forgets its record, so a later Redisplay shows nothing.
		/// </summary>
		public override void Cancel ()
		{
			Hide ();
			Purge ();
		}

		/// <summary>
		/// Leaves current_dialog_info in place, which is what lets Redisplay bring the dialog back.
		/// </summary>
		public override void Hide ()
		{
			if (dialog == null)
				return;

			dialog.Dismiss ();
			dialog = null;
		}

		public override void Purge ()
		{
			current_dialog_info = null;
		}
		
		/// <summary>
		/// Rebuilds the recorded dialog from scratch, picking the path by its DialogType; each Show
		/// path records an equal DialogInfo again.
		/// </summary>
		public override void Redisplay ()
		{
			if (current_dialog_info != null) {
				this.Hide ();
				if (current_dialog_info.DialogType == DialogType.Alert) {
					this.Show (current_dialog_info.Title, current_dialog_info.Message, current_dialog_info.Buttons, current_dialog_info.InputFields, current_dialog_info.CanCancel);
				} else if (current_dialog_info.DialogType == DialogType.Progress) {
					this.ShowProgress (current_dialog_info.Title);
				} else if (current_dialog_info.DialogType == DialogType.WebAlert) {
					ShowWebAlert (current_dialog_info.Title, current_dialog_info.Message, current_dialog_info.Buttons);
				}
			}
		}

		/// <summary>
		/// Any exception from building or showing is logged and turned into a null return instead
		/// of reaching the caller.
		/// </summary>
		private AlertDialog CreateAndShowDialog (AlertDialog.Builder builder, 
		                                         IDictionary<DialogButtonType, DialogButtonAttributes> buttons, 
		                                         IList<DialogInputField> input_fields)
		{
			try {
				var dialog = CreateDialog (builder, buttons, input_fields);

				ShowDialog (dialog);

				return dialog;
			} catch (Exception e) {
				Hyena.Log.Error ("DialogManager", e, "Failed to create dialog!");
				return null;
			}
		}

		private AlertDialog CreateDialog (AlertDialog.Builder builder,
		                                  IDictionary<DialogButtonType, DialogButtonAttributes> buttons,
		                                  IList<DialogInputField> input_fields)
		{
			// Stays null when there are no input fields, so button handlers then report null
			// values.
			IDictionary<string, EditText> fields = null;
			if (input_fields != null && input_fields.Count > 0) {
				fields = new Dictionary<string, EditText> (input_fields.Count);

				if (input_fields != null && input_fields.Count > 0) {
					var lay_params = new LinearLayout.LayoutParams (LinearLayout.LayoutParams.FillParent, LinearLayout.LayoutParams.WrapContent);
					var input_fields_container = new LinearLayout (CurrentActivity) {
						LayoutParameters = lay_params,
						Orientation = Orientation.Vertical
					};
	
					foreach (var ifield in input_fields) {
						var edit_text = new EditText (CurrentActivity) {
							LayoutParameters = lay_params
						};
						if (!string.IsNullOrEmpty (ifield.Hint)) {
							edit_text.Hint = ifield.Hint;
						}
						if (!string.IsNullOrEmpty (ifield.Value)) {
							edit_text.Text = ifield.Value;
						}
						input_fields_container.AddView (edit_text);
						// Fields are keyed by Name; a duplicate name makes Dictionary.Add throw,
						// which CreateAndShowDialog catches and logs.
						fields.Add (ifield.Name, edit_text);
					}
					builder.SetView (input_fields_container);
				}
			}

			// A null button map gets a single OK button with a catalog-translated title.
			if (buttons == null) {
				buttons = new Dictionary<DialogButtonType, DialogButtonAttributes> ();
				buttons[DialogButtonType.OK] = new DialogButtonAttributes () { Title = Vernacular.Catalog.GetString ("OK") };
			}

			DialogButtonAttributes attrs;
			// OK maps to the positive slot, Apply to neutral and Cancel to negative; any other key
			// in the map gets no button.
			if (buttons.TryGetValue (DialogButtonType.OK, out attrs)) {
				builder.SetPositiveButton (attrs.Title, WrapButtonEventHandler (attrs, fields));
			}

			if (buttons.TryGetValue (DialogButtonType.Apply, out attrs)) {
				builder.SetNeutralButton (attrs.Title, WrapButtonEventHandler (attrs, fields));
			}

			if (buttons.TryGetValue (DialogButtonType.Cancel, out attrs)) {
				builder.SetNegativeButton (attrs.Title, WrapButtonEventHandler (attrs, fields));
			}
			// Back-key or outside-touch cancellation goes to DialogManager.Cancel through
			// AlertCancelListener.
			builder.SetOnCancelListener (new AlertCancelListener ());

			return builder.Create ();
		}

		/// <summary>
		/// The new dialog becomes this.dialog before it is shown, so a Hide issued straight after
		/// will dismiss it.
		/// </summary>
		public void ShowDialog (Dialog dialog)
		{
			if (current_activity == null)
				return;

			if (this.dialog != null) Hide ();

			this.dialog = dialog;
			Hyena.ThreadAssist.ProxyToMain (() => dialog.Show ());
		}

		private EventHandler<DialogClickEventArgs> WrapButtonEventHandler (DialogButtonAttributes button,
		                                                                   IDictionary<string, EditText> inputFields)
		{
			// At click time, copies each field's current text by name, clears the record so
			// Redisplay will not bring back an answered dialog, then calls Activated with the
			// clicked button's Which value.
			return delegate (object sender, DialogClickEventArgs e) {
				IDictionary<string, string> changed_values = null;
				if (inputFields != null) {
					changed_values = new Dictionary<string, string> (inputFields.Count);
					foreach (var key in inputFields.Keys) {
						changed_values.Add (key, inputFields[key].Text);
					}
				}
				current_dialog_info = null;
				var args = new DialogButtonEventArgs (e.Which, changed_values);
				if (button.Activated != null)
					button.Activated (sender, args);
			};
		}

		/// <summary>
		/// The URL rides in the Message slot of DialogInfo.
		/// </summary>
		public override void ShowWebAlert (string title, string url, IDictionary<DialogButtonType, DialogButtonAttributes> buttons)
		{
			lock (monitor) {
				if (current_activity == null) {
					held_dialog = new DialogInfo (DialogType.WebAlert, title, url, buttons, null, true);
					return;
				}
			}

			// The inflated layout holds the WebView and a ViewFlipper that AlertWebViewClient
			// switches to child 1 once the page finishes loading.
			var web_view_container = CurrentActivity.LayoutInflater.Inflate (Resource.Layout.web_alert_view, null);
			var web_view = web_view_container.FindViewById<WebView> (Resource.Id.WebAlertView_Webview);
			var flipper = web_view_container.FindViewById<ViewFlipper> (Resource.Id.WebAlertView_Flipper);

			var builder = new AlertDialog.Builder (CurrentActivity);
			builder.SetView (web_view_container);
			builder.SetTitle (title);

			current_dialog_info = new DialogInfo (DialogType.WebAlert, title, url, buttons, null, true);

			var dialog = CreateDialog (builder, buttons, null);

			// GetButton returns null for slots with no button, hence the check.
			Action<bool> enable_buttons = enabled => {
				foreach (var bt in new int[] { DialogInterface.ButtonPositive, DialogInterface.ButtonNeutral, DialogInterface.ButtonNegative }) {
					var button = dialog.GetButton (bt);
					if (button != null)
						button.Enabled = enabled;
				}
			};
			// Buttons come back only when the flipper's in-animation ends with child 1 displayed,
			// that is after a page load.
			flipper.InAnimation.SetAnimationListener (new AlertWebViewFlipperAnimationListener (delegate {
				if (flipper.DisplayedChild == 1)
					enable_buttons (true);
			}));

			ShowDialog (dialog);

			// Buttons stay disabled from here until the loaded page has been flipped in.
			enable_buttons (false);
			web_view.SetWebViewClient (new AlertWebViewClient (flipper));
			// The client is attached before loading starts so OnPageFinished reaches this dialog's
			// flipper.
			web_view.LoadUrl (url);
		}

		/// <summary>
		/// Adapts an Action to Android's animation listener; only the end callback calls it.
		/// </summary>
		private class AlertWebViewFlipperAnimationListener : Java.Lang.Object, Animation.IAnimationListener
		{
			Action animation_end_handler;

			public AlertWebViewFlipperAnimationListener (Action animationEndHandler) : base ()
			{
				animation_end_handler = animationEndHandler;
			}

			public void OnAnimationEnd (Animation animation)
			{
				animation_end_handler ();
			}

			public void OnAnimationRepeat (Animation animation)
			{
			}

			public void OnAnimationStart (Animation animation)
			{
			}
		}

		private class AlertWebViewClient : WebViewClient
		{
			ViewFlipper flipper;

			public AlertWebViewClient (ViewFlipper flipper) : base ()
			{
				this.flipper = flipper;
			}

			/// <summary>
			/// Any finished page load shows flipper child 1, which starts the in-animation that
			/// re-enables the buttons.
			/// </summary>
			public override void OnPageFinished (WebView view, string url)
			{
				base.OnPageFinished (view, url);
				flipper.DisplayedChild = 1;
			}
		}

		/// <summary>
		/// Guards current_activity and held_dialog between the activity setter and the Show and
		/// ShowWebAlert checks.
		/// </summary>
		private readonly object monitor = new object ();

		private class AlertCancelListener : Java.Lang.Object, IDialogInterfaceOnCancelListener
		{
			public void OnCancel (IDialogInterface dialog)
			{
				DialogManager.Cancel ();
			}
		}
	}
}
