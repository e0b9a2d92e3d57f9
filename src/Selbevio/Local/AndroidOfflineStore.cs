/*
 * Ties the offline store to AndroidAudioStore and reacts to sync coordinator transitions to drive
 * the old-file migration. Moving from Query to Download shows a notice once while old files
 * remain, and moving from Options to Query deletes whatever old files are left.
 */
using System.Collections.Generic;
using Selbevio.Data;
using Selbevio.Data.Models;
using Hyena;
using Vernacular;
using Selbevio.UI;
using Selbevio.Localization;

namespace Selbevio.Local
{
    internal class AndroidOfflineStore : OfflineStore
    {
        private const string TAG = "AndroidOfflineStore";
        private bool seen_migration_dialog;

        public AndroidOfflineStore() : base(new AndroidAudioStore())
        {
        }

        protected override void OnSyncCoordinatorStateChanged (OfflineSyncCoordinator.SyncState oldstate, OfflineSyncCoordinator.SyncState newstate)
        {
            if (oldstate == OfflineSyncCoordinator.SyncState.Query &&
                newstate == OfflineSyncCoordinator.SyncState.Download)
            {
                // seen_migration_dialog belongs to this instance, so the notice appears at most
                // once for each store object, even across several syncs.
                if (OldAppFileMigrationHelper.Instance.CanMigrate () && !seen_migration_dialog)
                {
                    seen_migration_dialog = true;
                    
                    var title = Catalog.GetString ("Updating Synced Music");
                    var message = Catalog.GetString ("The music will not be re-synced, but is being converted to a new format. Text-only information will be re-synced.");
                    
                    var buttons = new Dictionary<DialogButtonType, DialogButtonAttributes> ();
                    buttons[DialogButtonType.OK] = new DialogButtonAttributes () {
                        Title = SelbevioCatalog.Ok,
                    };
                   
                    DialogManager.Show (title, message, buttons, true);
                }
            }
            else if (oldstate == OfflineSyncCoordinator.SyncState.Options && newstate == OfflineSyncCoordinator.SyncState.Query)
            {
                Log.Info (TAG, "Finished syncing.");
                // CleanUpOldFiles removes the whole old app folder, including any old files that
                // were never migrated.
                OldAppFileMigrationHelper.Instance.CleanUpOldFiles ();
            }
        }
    }
}
