/*
 * Holds the app's branding resources as constants in nested classes, grouped by screen area.
 * String constants are resource reference strings, usable where a compile-time value is needed,
 * such as attribute arguments. Int constants are generated Resource ids for use in code.
 */
using Android.Content;
using Array = Java.Lang.Reflect.Array;
using Java.Lang;
using Android.Views.InputMethods;
using Android.Telephony;
using Selbevio;

namespace Selbevio {
    public class PartnerTheme
    {

        public class App {
            //common partner theme for Selbevio android since we don't have multiple partners/themes
            public const string Icon =  "@drawable/theme_oi_launcher_icon";
            public const int IconResource = Resource.Drawable.theme_oi_launcher_icon;
            public const string Theme = "@style/Theme.BaseTheme";
            public const string Splash = "@style/Theme.SelbevioSplash.Oi";
            public const string PlayerTheme = "@style/Theme.SelbevioPlayer.Oi";
            public const int ListActivityThemeResource = Resource.Style.Theme_ContentSearch_Oi;
            public const string NoTitleTheme = "@style/Theme.NoTitle.Oi";
        }

        public class Intro {
            /// <summary>
            /// This is a Resource.Color id, not a colour value, so it has to be resolved through
            /// the app resources before it is drawn.
            /// </summary>
            public const int BackgroundColor = Resource.Color.oi_background;
            public const int Logo = Resource.Drawable.theme_oi_intro_logo;
        }

        public class Widget {
            public const int LayoutResource = Resource.Layout.theme_oi_player_widget;
            /// <summary>
            /// Path to the widget's provider XML, given as a reference string rather than an id.
            /// </summary>
            public const string Info = "@xml/theme_oi_player_widget_info";
        }

        public class Search {
            public const string Info = "@xml/theme_oi_search_info";
        }

        public class Header{
            public const int BackgroundResource = Resource.Drawable.theme_oi_header_background;
            public const int LogoResource = Resource.Drawable.theme_oi_header_logo;
        }

    }
}
