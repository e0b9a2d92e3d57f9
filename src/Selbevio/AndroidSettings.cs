/*
 * Keeps settings in an SQLite database named "settings.db" in the app's private "databases"
 * directory, and opens it during construction. On migration it reads a stored version number,
 * which is 0 when absent. If that number is below 3, it copies the legacy settings into this store
 * and clears the legacy store. It then records version 3, so later opens skip the copy.
 */
using Android.Content;
using Android.Content.Res;


using Selbevio.Local;
using Selbevio.Local.Sqlite;

using Hyena;

namespace Selbevio
{
    public class AndroidSettings : SqliteSettings
    {
        private const string TAG = "AndroidSettings";
        private const int CURRENT_SETTINGS_VERSION = 3;
        private const string SETTINGS_VERSION_KEY = "AstromechSettingsVersion";

        private Context context;

        public AndroidSettings (Context context, bool readOnly) : base (System.IO.Path.Combine(context.GetDir("databases",
            FileCreationMode.Private).AbsolutePath, "settings.db"), readOnly)
        {
            this.context = context;
            Open ();
        }

        protected override void OnMigrateSettings ()
        {
            int version = Get<int>(SETTINGS_VERSION_KEY, 0);
            bool upgrade = version < CURRENT_SETTINGS_VERSION;

            if (!upgrade) {
                return;
            }

            // Versions 0, 1 and 2 all fall through to the same one-time copy.
            switch (version) {
                case 0: // working with a completely new settings database
                case 1: // unused
                case 2: // unused
               MigrateLegacyAndroidSettings ();
               break;
            }

            Set (SETTINGS_VERSION_KEY, CURRENT_SETTINGS_VERSION);
            Log.Info (TAG, "Migrated to version {0}", CURRENT_SETTINGS_VERSION);
        }

        private void MigrateLegacyAndroidSettings ()
        {
            LegacyAndroidSettings legacy = new LegacyAndroidSettings (context);

            foreach (var item in legacy) {
                // The version key is left out of the copy; the real version is written after the
                // loop.
                if (item.Key != SETTINGS_VERSION_KEY)
                    this[item.Key] = item.Value;
            }

            legacy.Clear ();
        }
    }
}
