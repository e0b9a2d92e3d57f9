/*
 * Supplies the app's user-facing strings, translating each through the Vernacular Catalog when it
 * is asked for. Counted messages pick their singular or plural form by count and then fill in {0}.
 * Other helpers choose wording by model type, describe an elapsed time, or name a setting's value.
 * The legal page addresses are built from Partner.WebsiteUrl and are not translated.
 */
using System;
using Vernacular;
using Selbevio.Data;

namespace Selbevio.Localization
{
    // The app's shared messages, through the Vernacular catalog.
    public static class SelbevioCatalog
    {
        public static string Ok { get { return Catalog.GetString ("OK"); } }
        public static string Accept { get { return Catalog.GetString ("Accept"); } }
        public static string Cancel { get { return Catalog.GetString ("Cancel"); } }
        public static string ErrorString { get { return Catalog.GetString ("Error"); } }
        /// <summary>
        /// A glyph rather than a word, so it bypasses the catalog.
        /// </summary>
        public static string DownArrowHead { get { return "\u25BE"; } }
        public static string TermsOfServiceTitle { get { return Catalog.GetString ("Terms of Service"); } }
        public static string TermsOfServiceUrl { get { return "http://" + Partner.WebsiteUrl + "/legal/terms/"; } }
        public static string PaymentTermsUrl { get { return "http://" + Partner.WebsiteUrl + "/legal/payment/"; } }
        public static string PrivacyPolicyUrl { get { return "http://" + Partner.WebsiteUrl + "/legal/privacy/"; } }

        public static string GetSongCountString (int count)
        {
            // GetPluralString picks the form for the count, and Format then puts the count into
            // {0}: 1 gives "1 song", 3 gives "3 songs".
            return Catalog.Format (Catalog.GetPluralString ("{0} song", "{0} songs", count), count);
        }

        public static string GetAlbumCountString (int count)
        {
            return Catalog.Format (Catalog.GetPluralString ("{0} album", "{0} albums", count), count);
        }

        public static string GetShowMoreResultsTitle (Type type)
        {
            // Matches the exact type only, so a subclass of one of these models falls through to
            // "Show more items".
            if (type == typeof (Artist)) return Catalog.GetString ("Show more artists");
            if (type == typeof (Album)) return Catalog.GetString ("Show more albums");
            if (type == typeof (Track)) return Catalog.GetString ("Show more songs");
            if (type == typeof (Playlist)) return Catalog.GetString ("Show more playlists");
            if (type == typeof (User)) return Catalog.GetString ("Show more people");
            return Catalog.GetString ("Show more items");
        }

        public static string GetShowMoreResultsDescription (Type type, int count)
        {
            // These defaults cover any type not listed below.
            string singular = "{0} item found", plural = "{0} items found";
            if (type == typeof (Artist)) { singular = "{0} artist found"; plural = "{0} artists found"; }
            else if (type == typeof (Album)) { singular = "{0} album found"; plural = "{0} albums found"; }
            else if (type == typeof (Track)) { singular = "{0} song found"; plural = "{0} songs found"; }
            else if (type == typeof (Playlist)) { singular = "{0} playlist found"; plural = "{0} playlists found"; }
            else if (type == typeof (User)) { singular = "{0} person found"; plural = "{0} people found"; }
            return Catalog.Format (Catalog.GetPluralString (singular, plural, count), count);
        }

        // "3 minutes ago", "1 day ago", ...
        public static string GetWhenString (TimeSpan ago)
        {
            // The first threshold the span falls under wins. For example, 90 minutes gives
            // TotalHours 1.5, which shows "1 hour ago". 10 days gives 10 / 7 = 1.43 weeks, which
            // shows "1 week ago". 45 days gives 1.5 months, which shows "1 month ago".
            if (ago.TotalMinutes < 1)
                return When ("{0} second ago", "{0} seconds ago", ago.TotalSeconds);
            if (ago.TotalHours < 1)
                return When ("{0} minute ago", "{0} minutes ago", ago.TotalMinutes);
            if (ago.TotalDays < 1)
                return When ("{0} hour ago", "{0} hours ago", ago.TotalHours);
            if (ago.TotalDays < 7)
                return When ("{0} day ago", "{0} days ago", ago.TotalDays);
            if (ago.TotalDays < 30)
                return When ("{0} week ago", "{0} weeks ago", ago.TotalDays / 7);
            return When ("{0} month ago", "{0} months ago", ago.TotalDays / 30);
        }

        static string When (string singular, string plural, double amount)
        {
            // Truncates toward zero and clamps negatives, so 1.9 becomes 1 and a future time reads
            // "0 seconds ago".
            int n = Math.Max (0, (int) amount);
            return Catalog.Format (Catalog.GetPluralString (singular, plural, n), n);
        }

        public static string GetHighQualityStreamSettingString (HighQualityStreamSetting setting)
        {
            switch (setting) {
            // Any other value, including one not declared in the enum, falls to "Never".
            case HighQualityStreamSetting.Network: return Catalog.GetString ("Always");
            case HighQualityStreamSetting.Wifi: return Catalog.GetString ("Wi-Fi Only");
            default: return Catalog.GetString ("Never");
            }
        }

        public static string GetAutoSyncStatusString (AutoSyncSetting setting)
        {
            switch (setting) {
            case AutoSyncSetting.Network: return Catalog.GetString ("Always");
            case AutoSyncSetting.Wifi: return Catalog.GetString ("Wi-Fi Only");
            default: return Catalog.GetString ("Never");
            }
        }
    }
}
