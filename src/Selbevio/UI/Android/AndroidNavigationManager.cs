/*
 * Turns navigation requests, which are expressed as view interface types, into Android activity
 * launches. A lookup table pairs each view interface with the activity that shows it. Navigate
 * builds an explicit intent for the mapped activity, attaches the item's type and key plus the
 * caller's extras, and starts it from the stored context. Search requests skip the table and go to
 * the foreground activity instead. Navigate logs failures instead of throwing them, and on the
 * non-search path it purges pending dialogs afterwards.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;

using Selbevio.Activities;
using Selbevio.Data;
using Selbevio.UI;
using Selbevio.UI.Views;

namespace Selbevio.UI.Android
{
    internal class AndroidNavigationManager : NavigationManagerImplementationBase
    {
        private readonly Context context;
        /// <summary>
        /// A destination that is missing here makes the indexer in Navigate throw
        /// KeyNotFoundException, which the catch block logs as a failed navigation.
        /// </summary>
        private readonly Dictionary<Type, Type> CLASS_MAP = new Dictionary<Type, Type> {
            {typeof(IIntroView), typeof(IntroActivity)},
            {typeof(ISignUpView), typeof(SignUpActivity)},
            {typeof(ISignUpRegistrationView), typeof(SignUpRegistrationActivity)},
            {typeof(ISignInView), typeof(SignInActivity)},
            {typeof(ISearchResultsView), typeof(SearchResultsActivity)},
            {typeof(IHeavyRotationView), typeof(HeavyRotationActivity)},
            {typeof(ISourceListView), typeof(SourceActivity)},
            {typeof(IPlayerView), typeof(PlayerActivity)},
            {typeof(ISpringboardView), typeof(SpringboardActivity)},
            {typeof(ICollectionView), typeof(CollectionActivity)},
            {typeof(IPlaylistsView), typeof(PlaylistsActivity)},
            {typeof (IArtistView), typeof (ArtistActivity)},
            {typeof (IAlbumListView), typeof (AlbumListActivity)},
            {typeof (INewReleasesView), typeof (NewReleasesActivity)},
            {typeof (ITopChartsView), typeof (TopChartsActivity)},
            {typeof (IRecommendedView), typeof (RecommendationActivity)},
            {typeof (IHistoryView), typeof (HistoryActivity)},
            {typeof (ISyncManagerView), typeof (SyncManagerActivity)},
            {typeof (ISettingsView), typeof (SettingsActivity)},
            {typeof (IUserView), typeof (UserActivity)},
            {typeof (IUsersView), typeof (UsersActivity)},
            {typeof (IActivityStreamView), typeof (ActivityStreamActivity)},
            {typeof (IQueueView), typeof (QueueActivity)},
            {typeof (IAddToPlaylistView), typeof (AddToPlaylistActivity)},
            {typeof (IOAuthAuthorizationView), typeof (OAuthAuthorizationActivity)},
        };

        public AndroidNavigationManager (Context context) { this.context = context; }

        public override void Navigate (Type destination, ObjectModel item, IDictionary<string, string> extras)
        {
            // Search has no activity in the map: the foreground activity opens its own search UI,
            // and the early return skips DialogManager.Purge.
            if (destination == typeof(ISearchView)) {
                Application.Instance.ForegroundActivity.OnSearchRequested ();
                return;
            }

            try {
                // NewTask is needed because Android requires it to start an activity from a
                // context that is not itself an Activity.
                Intent intent = new Intent ().SetClass (context, CLASS_MAP[destination]).AddFlags (ActivityFlags.NewTask);
                TransitionType transition = TransitionType.None;

                if (item != null) {
                    // The item goes across as two string extras, "type" and "key", so the target
                    // activity can look it up again.
                    intent.PutExtra ("type", item.Type.ToString ());
                    intent.PutExtra ("key", item.ObjectKey.ToString ());
                }

                if (extras != null) {
                    foreach (var extra in extras) {
                        // Two reserved pairs are consumed rather than forwarded:
                        // "clear_top"="true" adds ClearTop, and the transition key with "slide_up"
                        // picks the slide animation. Every other pair, including those keys with
                        // other values, is copied as a string extra.
                        if (extra.Key == "clear_top" && extra.Value == "true") {
                            intent.AddFlags (ActivityFlags.ClearTop);
                        } else if (extra.Key == NavigationManager.EXTRAS_TRANSITION_TYPE && extra.Value == "slide_up") {
                            transition = TransitionType.SlideUp;
                        } else {
                            intent.PutExtra (extra.Key, extra.Value);
                        }
                    }
                }

                context.StartActivity (intent);

                // The animation override must follow StartActivity, because Android applies it to
                // the transition that was just requested, on the current foreground activity.
                if (transition == TransitionType.SlideUp) {
                    var activity = Application.Instance.ForegroundActivity;
                    if (activity != null) {
                        activity.OverridePendingTransition (
                            Resource.Animation.abc_slide_in_bottom, Resource.Animation.abc_slide_out_bottom);
                    }
                }
            } catch (Exception e) {
                Hyena.Log.Warning ("NavigationManager", e, "Failed to navigate to destination: {0} ({1})", destination, item);
            }

            // Reached after both a successful launch and a logged failure.
            DialogManager.Purge ();
        }

        public override void NavigateToExternalUri (Uri uri)
        {
            // Converts System.Uri to an Android Uri through its string form; ActionView lets the
            // system choose an app to open it. Errors are not caught here.
            Intent intent = new Intent (Intent.ActionView, global::Android.Net.Uri.Parse (uri.ToString ()));
            intent.AddFlags (ActivityFlags.NewTask);
            context.StartActivity (intent);
        }
    }
}
