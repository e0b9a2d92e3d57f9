/*
 * Reacts to the update monitor's report of a new version by prompting the user, at most once per
 * process. Initialize stores the context, which the package name and later activity launches
 * depend on, and subscribes to UpdateAvailable, so it must run before any update can be seen. A
 * required update finishes all activities, stops the player and shows a dialog whose only button
 * opens the marketplace. An optional one offers Update or Not Now instead. The marketplace step
 * tries the saved identifiers in order and stops at the first one that launches.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Selbevio.UI;
using Selbevio.Player;
using Vernacular;

namespace Selbevio
{
    public static class AndroidUpdateMonitor
    {
        const string TAG = "AndroidUpdateMonitor";

        static Context context;
        public static bool IsRequiredUpdateAvailable { get; private set; }
        static string UpdatePackageName { get { return context.ApplicationInfo.PackageName; } }
        static bool have_prompted_user_about_update = false;
        static string[] marketplace_identifiers;

        public static void Initialize(Context context) {
            AndroidUpdateMonitor.context = context;
            
            Net.Secret.UpdateMonitor.Initialize (UpdatePackageName);
            Net.Secret.UpdateMonitor.UpdateAvailable += OnUpdateAvailable;
        }

        private static void OnUpdateAvailable (Net.Secret.UpdateAvailableEventArgs args)
        {
            // Only the first notification is acted on. Later ones are dropped, even a required
            // update that follows an optional one.
            if (have_prompted_user_about_update) {
                return;
            }
            have_prompted_user_about_update = true;
            
            // Save it for later in case we want to go to the Marketplace on user request
            marketplace_identifiers = args.MarketplaceIdentifiers;
            
            if (args.IsUpdateRequired) {
                IsRequiredUpdateAvailable = true;
                
                // Tell all activities to finish
                var intent = new Intent ();
                intent.SetAction (Net.AndroidSession.ActionFinishActivity);
                
                context.SendBroadcast (intent);
                
                ShowRequiredUpdateDialog ();
            } else {
                var header = Catalog.GetString ("Update Available");
                var message = Catalog.GetString ("A new version of [product_name] is available from the Marketplace. Would you like to update now?");
                var buttons = new Dictionary<DialogButtonType, DialogButtonAttributes> () {
                    { DialogButtonType.OK, new DialogButtonAttributes () {
                        Title = Catalog.GetString ("Update"),
						Activated = delegate {
							GoToMarketplace ();
						}
                    } },
                    { DialogButtonType.Cancel, new DialogButtonAttributes () {
                        Title = Catalog.GetString ("Not Now")
                    } }
                };
                
                DialogManager.Show (header, message, buttons);
            }
        }
        
        public static void ShowRequiredUpdateDialog ()
        {
            // Playback is stopped and the player closed first. The dialog below has a single
            // Update button and no cancel entry.
            SelbevioPlayerFrontend.Stop ();
            SelbevioPlayerFrontend.Close ();
            
            var header = Catalog.GetString ("Required Update Available");
            var message = Catalog.GetString ("A new version of [product_name] is available from the Marketplace and must be installed in order for [product_name] to continue working.");
            var buttons = new Dictionary<DialogButtonType, DialogButtonAttributes> () {
                { DialogButtonType.OK, new DialogButtonAttributes () {
                    Title = Catalog.GetString ("Update"),
					Activated = delegate {
						GoToMarketplace ();
					}
                } }
            };
            
            DialogManager.Show (header, message, buttons, false);
        }
        
        private static void GoToMarketplace ()
        {
            // Identifiers are only set by OnUpdateAvailable, so before any update event this logs
            // a warning and does nothing.
            if (marketplace_identifiers == null || marketplace_identifiers.Length == 0) {
                Hyena.Log.Warning (TAG, "GoToMarketplace: marketplace_identifiers is null or empty");
                return;
            }

            // Each identifier is parsed as a URI and opened with a view intent. NewTask is
            // required because the stored context is the application object, not an activity. A
            // failure is logged and the next identifier is tried. The loop ends after the first
            // launch that throws nothing, so with two identifiers where the first fails, only the
            // second is opened.
            foreach (var id in marketplace_identifiers) {
                try {
                    Hyena.Log.Info (TAG, "GoToMarketplace: starting activity for intent: {0}", id);
                
                    var intent = new Intent (Intent.ActionView);
                    intent.SetFlags (ActivityFlags.NewTask);
                    intent.SetData (Android.Net.Uri.Parse (id));
                
                    context.StartActivity (intent);
                } catch (Exception e) {
                    Hyena.Log.Error (TAG, e, "Unable to start activity for intent: {0}", id);
                    continue;
                }
                
                // Succeeded so don't try later identifiers
                break;
            }
        }
        
    }
}
