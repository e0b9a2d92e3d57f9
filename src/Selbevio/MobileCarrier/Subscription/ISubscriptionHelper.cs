/*
 * Names the carrier subscription operations, providers and signup choices, and the calls the
 * platform implements to subscribe through the carrier and show the gift-card dialog.
 */
namespace Selbevio.MobileCarrier.Subscription
{
    public enum SubscriptionOperation
    {
        Subscribe,
    }

    public enum SubscriptionProvider
    {
        Syrafen
    }

    public enum SyrafenSignupOptions
    {
        SubscribeSyrafen,
        UseGiftCard
    }

    // The platform's part in subscribing through the carrier.
    public interface ISubscriptionHelper
    {
        /// <summary>
        /// The callback receives the service's JSON answer, or its error.
        /// </summary>
        void SetSyrafenCarrierSubscription (Net.SelbevioResultCallback<Hyena.Json.JsonObject> callback, SubscriptionOperation operation);
        void ShowSyrafenGiftCardDialog ();
    }
}
