/*
 * Turns a request to open a screen into a call on the platform's navigation implementation. The
 * screen is named by its view interface type, with an optional model and string extras. The
 * Navigate overloads fill a missing item or extras with null and end in the three-argument
 * Navigate. Given only a model, DestinationFor picks the view type from the model's ObjectType.
 * The EXTRAS_ constants are the keys presenters put into extras, so the receiving screen must read
 * the same keys. SpringboardItem holds one springboard entry's view and two icons for platform
 * subclasses.
 */
using System;
using System.Collections.Generic;
using Selbevio.Data;
using Selbevio.Modules;
using Selbevio.UI.Views;

namespace Selbevio.UI
{
    // Where the platform shows a view: the activity, page or screen that implements it.
    public abstract class NavigationManagerImplementationBase
    {
        public abstract void Navigate (Type destination, ObjectModel item, IDictionary<string, string> extras);
        public abstract void NavigateToExternalUri (Uri uri);
    }

    public static class NavigationManager
    {
        /// <summary>
        /// These are keys only. Values are strings, so flags go in as bool.ToString(), which gives
        /// "True" or "False".
        /// </summary>
        public const string EXTRAS_KEY = "key";
        public const string EXTRAS_TYPE = "type";
        public const string EXTRAS_USER_KEY = "user_key";
        public const string EXTRAS_SYNCED_ONLY = "synced_only";
        public const string EXTRAS_TRANSITION_TYPE = "transition_type";

        static NavigationManagerImplementationBase Implementation {
            get { return ImplementationContainer<NavigationManagerImplementationBase>.Implementation; }
        }

        public static void Navigate (Type destination)
        {
            Navigate (destination, null, null);
        }

        public static void Navigate (Type destination, ObjectModel item)
        {
            Navigate (destination, item, null);
        }

        public static void Navigate (Type destination, IDictionary<string, string> extras)
        {
            Navigate (destination, null, extras);
        }

        public static void Navigate (Type destination, ObjectModel item, IDictionary<string, string> extras)
        {
            // The implementation is looked up on every call, like the dialog facade's.
            Implementation.Navigate (destination, item, extras);
        }

        // The screen of a model: an artist's page, an album's or playlist's songs, a user's page, the player for a track.
        public static void Navigate (ObjectModel item, IDictionary<string, string> extras = null)
        {
            Navigate (DestinationFor (item), item, extras);
        }

        public static Type DestinationFor (ObjectModel item)
        {
            // item must not be null, since its Type is read at once. Albums and playlists share
            // the source list view, and any type without a case falls back to the springboard.
            switch (item.Type) {
            case ObjectType.Artist: return typeof (IArtistView);
            case ObjectType.Album:
            case ObjectType.Playlist: return typeof (ISourceListView);
            case ObjectType.Track: return typeof (IPlayerView);
            case ObjectType.User: return typeof (IUserView);
            default: return typeof (ISpringboardView);
            }
        }

        public static void NavigateToExternalUri (Uri uri)
        {
            Implementation.NavigateToExternalUri (uri);
        }
    }

    // An item of the springboard: its view, and the icons it shows when active or not.
    public abstract class SpringboardItem<TView, TImageView, TIcon>
    {
        protected TImageView image_view;

        public TView View { get; set; }
        public TIcon EnabledIcon { get; set; }
        public TIcon DisabledIcon { get; set; }

        public abstract TImageView ImageView { get; }
        /// <summary>
        /// IsActive and IsEnabled are write-only: setting them is the whole contract, and nothing
        /// here reads them back.
        /// </summary>
        public abstract bool IsActive { set; }
        public abstract bool IsEnabled { set; }
    }
}
