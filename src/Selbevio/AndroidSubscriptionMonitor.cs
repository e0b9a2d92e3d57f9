/*
 * Shows an upsell dialog for the current user each time the session's subscription monitor raises
 * a change or nag event. The singleton is built on the first read of Instance, and its private
 * constructor subscribes to both events, so no dialog can appear before then. CheckSubscription
 * asks SubscriptionUpsell for an upsell and returns quietly if there is none. The OK button shows
 * a progress dialog, then either opens the subscription web page or starts a mobile trial,
 * depending on CanGetMobileTrial.
 */
using System;
using VC = Vernacular;
using Selbevio.Net;
using Selbevio.Net.Secret;
using Selbevio.UI;

namespace Selbevio
{
  public class AndroidSubscriptionMonitor
  {
    /// <summary>
    /// Assigned once, on the first read of Instance, and then held for the life of the process.
    /// </summary>
    private static AndroidSubscriptionMonitor instance;

    /// <summary>Gets the instance.</summary>
    /// <value>The instance.</value>
    public static AndroidSubscriptionMonitor Instance
    {
      get
      {
        if (instance == null)
        {
          instance = new AndroidSubscriptionMonitor();
        }
        return instance;
      }
    }

    /// <summary>Gets or sets the context.</summary>
    /// <value>The context.</value>
    public Android.Content.Context Context { get; set; }

    private AndroidSubscriptionMonitor()
    {
      // Both events lead to the same CheckSubscription call. The handlers are never removed.
      Session.SubscriptionMonitor.SubscriptionChangedEvent += OnSubscriptionChangedEvent;
      Session.SubscriptionMonitor.SubscriptionNagEvent     += OnSubscriptionNagEvent;
    }

    private void OnSubscriptionNagEvent(object sender, SubscriptionNagEventArgs args)
    {
      CheckSubscription();
    }

    private void OnSubscriptionChangedEvent(object sender, SubscriptionChangedEventArgs e)
    {
      CheckSubscription();
    }

    public void CheckSubscription()
    {
      // A null upsell means there is nothing to offer this user, so no dialog is shown.
      SubscriptionUpsell upsell = SubscriptionUpsell.GetUpsellForUser(Session.CurrentUser);
      if (null == upsell)
      {
        return;
      }

      // Two buttons: OK is labelled with the upsell's own action text, and Cancel only closes the
      // dialog.
      DialogManager.Show(upsell.Title, upsell.Message, new System.Collections.Generic.Dictionary<DialogButtonType, DialogButtonAttributes>(1) {
        { DialogButtonType.OK, new DialogButtonAttributes() {
          Title     = upsell.Action,
          Activated = (o, e) =>
          {
            // The progress dialog goes up before the asynchronous call. OpenSubscriptionPage
            // closes it with DialogManager.Cancel when its result arrives.
            DialogManager.ShowProgress(VC.Catalog.GetString("Loading...", null));
            // Users who can't get a trial are sent to the web page instead.
            if (!Session.CurrentUser.CanGetMobileTrial)
            {
              OpenSubscriptionPage(Context);
            }
            else
            {
              StartMobileTrial(Context);
            }
          }
        } },
        { DialogButtonType.Cancel, new DialogButtonAttributes() {
          Title = VC.Catalog.GetString("Dismiss", null)
        } }
      }, true);
    }

    /// <summary>
    ///  Opens our the web page responsible for getting the user a subcription.
    /// </summary>
    /// <param name="context">The Context used for UI.</param>
    public static void OpenSubscriptionPage(Android.Content.Context context)
    {
      Session.WebService.GetSubscriptionUrl(result =>
      {
        DialogManager.Cancel();
        // A null response and a response with a null Result both lead to the same generic error
        // dialog.
        if (result != null && result.Result != null)
        {
          NavigationManager.NavigateToExternalUri(result.Result);
        }
        else
        {
          DialogManager.Show(VC.Catalog.GetString("Error", null),
              VC.Catalog.GetString("An error occurred, please try again.", null), true);
        }
      });
    }

    public static void StartMobileTrial(Android.Content.Context context)
    {
      // A non-empty message from the handler is shown as given, whatever the success flag. A
      // default text is chosen by success only when the message is null or empty.
      SubscriptionUpsell.HandleStartMobileTrial(Session.CurrentUser, (success, message) =>
      {
        if (String.IsNullOrEmpty(message))
        {
          if (success)
          {
            message = VC.Catalog.GetString("Your trial of [product_name] mobile access starts now. Enjoy unlimited music on your mobile devices.", null);
          }
          else
          {
            message = VC.Catalog.GetString("An error occurred, please try again.", null);
          }
        }

        DialogManager.Show(null, message, null, true);
      });
    }
  }
}
