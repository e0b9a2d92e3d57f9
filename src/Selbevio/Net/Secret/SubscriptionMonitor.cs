using System;
using Hyena.Json;
using Selbevio.Data;
using Vernacular;

namespace Selbevio.Net.Secret
{
    public class SubscriptionNagEventArgs : EventArgs
    {
        public SubscriptionNagEventArgs (User user)
        {
            User = user;
        }

        public User User { get; private set; }
    }

    public class SubscriptionChangedEventArgs : EventArgs
    {
        public SubscriptionChangedEventArgs (SubscriptionType previous, SubscriptionType current)
        {
            Previous = previous;
            Current = current;
        }

        public SubscriptionType Previous { get; private set; }
        public SubscriptionType Current { get; private set; }
    }

    // Nags an unpaid user to subscribe, once a session, and tells when the subscription changes.
    // While the session asks the service for its user, a nag waits for the answer.
    public class SubscriptionMonitor
    {
        /// <summary>
        /// Null until the first user is checked, so that first user never raises
        /// SubscriptionChangedEvent.
        /// </summary>
        SubscriptionType? last_known;
        bool nagged, reloading, nag_waiting;

        public event EventHandler<SubscriptionNagEventArgs> SubscriptionNagEvent;
        public event EventHandler<SubscriptionChangedEventArgs> SubscriptionChangedEvent;

        public bool SuppressNagEvents { get; set; }

        /// <summary>
        /// While a reload is under way, the nag is put off until OnUserReloaded, so it is judged on
        /// the fresh user.
        /// </summary>
        public void CheckAndNag (User user)
        {
            if (reloading)
                nag_waiting = true;
            else
                Check (user, true);
        }

        // The session has asked the service for its user.
        public void OnUserReloading ()
        {
            reloading = true;
        }

        // The user as the service answered, or the saved one where it could not be reached.
        public void OnUserReloaded (User user)
        {
            reloading = false;
            // Nags only if CheckAndNag came in during the reload. A reload alone still reports
            // subscription changes.
            Check (user, nag_waiting);
            nag_waiting = false;
        }

        void Check (User user, bool nag)
        {
            if (user == null)
                return;
            if (last_known.HasValue && last_known.Value != user.SubscriptionType) {
                // The handler is copied first, so an unsubscribe from another thread cannot leave
                // it null at the call.
                var changed = SubscriptionChangedEvent;
                if (changed != null)
                    changed (this, new SubscriptionChangedEventArgs (last_known.Value, user.SubscriptionType));
            }
            last_known = user.SubscriptionType;
            // nagged is never reset here, so one monitor nags at most once. A nag skipped while
            // SuppressNagEvents is set can still come later.
            if (!nag || user.IsPaid || SuppressNagEvents || nagged)
                return;
            // Set before raising the event, so a handler that calls CheckAndNag again does not nag
            // twice.
            nagged = true;
            var handler = SubscriptionNagEvent;
            if (handler != null)
                handler (this, new SubscriptionNagEventArgs (user));
        }
    }

    // What the app offers an unpaid user: a subscription, or a mobile trial where the user can have one.
    public class SubscriptionUpsell
    {
        public string Title { get; private set; }
        public string Message { get; private set; }
        public string Action { get; private set; }

        public static SubscriptionUpsell GetUpsellForUser (User user)
        {
            // Null means there is nothing to offer: no user, or a user who already pays.
            if (user == null || user.IsPaid)
                return null;
            if (user.CanGetMobileTrial)
                return new SubscriptionUpsell {
                    Title = Catalog.GetString ("Try [product_name] Mobile"),
                    Message = Catalog.GetString ("Start a free trial to listen to unlimited music on your mobile devices."),
                    Action = Catalog.GetString ("Start Free Trial")
                };
            return new SubscriptionUpsell {
                Title = Catalog.GetString ("Get [product_name] Unlimited Subscription"),
                Message = Catalog.GetString ("Subscribe to listen to unlimited music on your mobile devices."),
                Action = Catalog.GetString ("Subscribe")
            };
        }

        // Asks the service for a mobile trial; done gets whether it began, and the service's message.
        public static void HandleStartMobileTrial (User user, Action<bool, string> done)
        {
            Session.WebService.Call ("startMobileTrial", null, o => (JsonObject) o, result => {
                // done runs whether or not the call succeeded. On success, a reload of the current
                // user is requested first.
                if (result.IsSuccess)
                    Session.ReloadCurrentUser (null);
                done (result.IsSuccess, result.ErrorMessage);
            });
        }
    }

    public class UpdateAvailableEventArgs : EventArgs
    {
        public string [] MarketplaceIdentifiers { get; internal set; }
        public bool IsUpdateRequired { get; internal set; }
    }

    // Asks the service, once the app has started, whether a newer version of the app is out.
    public static class UpdateMonitor
    {
        public static event Action<UpdateAvailableEventArgs> UpdateAvailable;

        public static void Initialize (string packageName)
        {
            // Runs once on the main handler. With no Session.Implementation it gives up and does
            // not retry later.
            Future.ScheduleOnce (TimeSpan.Zero, () => {
                if (Session.Implementation == null)
                    return;
                Session.WebService.Call ("checkForUpdate", SelbevioService.Args ("package", packageName, "version", Session.Implementation.AppVersion),
                    o => (JsonObject) o, result => {
                        var handler = UpdateAvailable;
                        // Missing flags count as false, so only an explicit updateAvailable raises
                        // the event, and only if someone listens.
                        if (result.Result == null || !result.Result.Get ("updateAvailable", false) || handler == null)
                            return;
                        var ids = result.Result.Get<JsonArray> ("marketplaceIds");
                        handler (new UpdateAvailableEventArgs {
                            IsUpdateRequired = result.Result.Get ("updateRequired", false),
                            MarketplaceIdentifiers = ids == null ? null : ids.ConvertAll (i => (string) i).ToArray ()
                        });
                    });
            }, Hyena.ThreadAssist.ProxyToMainHandler);
        }
    }
}
