/*
 * Registers a carrier subscription with the web service, and for Syrafen first forces the device
 * onto its mobile connection. SetSyrafenCarrierSubscription turns Wi‑Fi off and waits for the
 * session to become authenticated without Wi‑Fi, then sends the request and restores Wi‑Fi. A
 * 65-second timeout restores Wi‑Fi and reports an empty result instead. is_subscribing blocks
 * overlapping requests, and the caller's callback, operation and provider are kept in fields
 * between the two steps.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Net.Wifi;
using Android.OS;
using Android.Telephony;
using Hyena;
using Hyena.Json;
using Selbevio.Data;
using Selbevio.Net;
using Selbevio.Net.Secret;
using Selbevio.UI;
using Selbevio.UI.Views;
using Vernacular;

namespace Selbevio.MobileCarrier.Subscription
{
	public class AndroidSubscriptionHelper : ISubscriptionHelper
	{
		private Context context;
		private SelbevioResultCallback<JsonObject> caller_subscription_callback;
		private SubscriptionOperation caller_operation;
		private SubscriptionProvider caller_subscription_provider;
		private ICancelable connection_wait_timeout_future;
		
		private bool is_subscribing;
		
		public AndroidSubscriptionHelper (Context context)
		{
			this.context = context;
		}

		public void SetSyrafenCarrierSubscription (SelbevioResultCallback<JsonObject> callback, SubscriptionOperation operation)
		{
			// A call made while a request is in flight returns without ever invoking its callback.
			if (is_subscribing)
				return;
			
			// On the dev server, or when Wi‑Fi is not connected, the request goes out over the
			// current connection.
			if (!Session.UseDevServer && Session.IsWifiConnectionAvailable) {
				caller_subscription_callback = callback;
				caller_operation = operation;
				caller_subscription_provider = SubscriptionProvider.Syrafen;
				
				wifi_manager = context.GetSystemService ("wifi") as WifiManager;
				
				wifi_manager.SetWifiEnabled (false);
				Session.ConnectionStatusChanged += Session_ConnectionStatusChanged;
				// The timeout undoes the Wi‑Fi change and reports an empty result; it is cancelled
				// once the subscription request returns.
				connection_wait_timeout_future = Future.ScheduleOnce (TimeSpan.FromSeconds (65), () => {
					Session.ConnectionStatusChanged -= Session_ConnectionStatusChanged;
					wifi_manager.SetWifiEnabled (true);
					is_subscribing = false;
					callback (new SelbevioResult<JsonObject> ());
				}, ThreadAssist.ProxyToMain);
			} else {
				SetCarrierSubscription (callback, SubscriptionProvider.Syrafen, operation);
			}
		}
		
		WifiManager wifi_manager;
		private void Session_ConnectionStatusChanged (object sender, ConnectionStatusArgs e)
		{
			if (is_subscribing)
				return;
			
			// Acts only on the edge where the Authenticated bit goes from clear to set while no
			// Wi‑Fi link is available.
			if ((e.PreviousStatus & ConnectionStatus.Authenticated) == 0 && (e.CurrentStatus & ConnectionStatus.Authenticated) != 0 &&
				!Session.IsWifiConnectionAvailable) {
				// This callback stands in for the one passed in: it restores Wi‑Fi, cancels the
				// timeout and detaches the handler, then forwards the result to the original
				// caller.
				SetCarrierSubscription ((result) => {
					if (wifi_manager != null)
						wifi_manager.SetWifiEnabled (true);
					connection_wait_timeout_future.Cancel ();
					Session.ConnectionStatusChanged -= Session_ConnectionStatusChanged;
					caller_subscription_callback (result);
				}, caller_subscription_provider, caller_operation);
			}
		}
		
		private void SetCarrierSubscription (SelbevioResultCallback<JsonObject> callback,
			SubscriptionProvider subscriptionProvider, SubscriptionOperation operation)
		{
			if (is_subscribing)
				return;
			
			// The flag is set before the request and cleared in its completion callback, so both
			// entry points and the status handler ignore calls until the web service answers.
			is_subscribing = true;
			
			var telephonyManager = context.GetSystemService ("phone") as TelephonyManager;
			var payload = new Dictionary<string, object> (6);
			payload.Add ("carrier", subscriptionProvider);
			payload.Add ("subType", SubscriptionType.Unlimited);
			payload.Add ("deviceModel", Build.Model);
			payload.Add ("deviceId", Session.DeviceId);
			payload.Add ("deviceManufacturer", Build.Manufacturer);
			payload.Add ("phoneNumber", telephonyManager.Line1Number);

			Session.WebService.SetCarrierSubscription ((result) => {
				is_subscribing = false;
				callback (result);
			}, operation, payload);
		}
		
		public void ShowSyrafenGiftCardDialog ()
		{
			// Redeem opens the settings view with show_redeem_dialog set, while Dismiss only sets
			// SuppressNagEvents to false.
			var show_redeem = new EventHandler<DialogButtonEventArgs> ((sender, e) => {
				var data = new Dictionary<string, string> () {
					{ "show_redeem_dialog", "true" }
				};
				
				NavigationManager.Navigate (typeof (ISettingsView), data);		
			});
			
			var buttons = new Dictionary<DialogButtonType, DialogButtonAttributes> () {
				{ DialogButtonType.OK, new DialogButtonAttributes () { Title = Catalog.GetString ("Redeem"), Activated = show_redeem } },
				{ DialogButtonType.Cancel, new DialogButtonAttributes () {
					Title = Catalog.GetString ("Dismiss"), Activated = (sender, e) => {
						Session.SubscriptionMonitor.SuppressNagEvents = false;
					}
				} }
			};
			
			DialogManager.Show (Catalog.GetString ("Welcome to [product_name]"), Catalog.GetString ("You can redeem your gift card now."), buttons, true);
		}
	}
}
