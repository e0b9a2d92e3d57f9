/*
 * Reads an older settings file from isolated storage through the BsonStreamSettings base so its
 * values can be migrated. GetForMigration gives an instance only when the file exists, the base
 * class reads through OpenStream, and FinishMigration deletes the file afterward.
 */
using System;
using System.IO;

using System.IO.IsolatedStorage;

namespace Selbevio
{
	// Obsolete Android settings are migrated to the BsonStreamSettings and ObsoleteAndroidBsonSettings
	// is no longer used.
	internal sealed class ObsoleteAndroidBsonSettings : BsonStreamSettings
	{
		const string TAG = "ObsoleteAndroidBsonSettings";
		const string SETTINGS_PATH = "selbevio.txt";

		/// <summary>
		/// Returns null when there is nothing to migrate, so callers must check for it.
		/// </summary>
		public static ObsoleteAndroidBsonSettings GetForMigration ()
		{
			using (var store = IsolatedStorageFile.GetUserStoreForDomain ()) {
				if (store.FileExists (SETTINGS_PATH)) {
					return new ObsoleteAndroidBsonSettings ();
				} else {
					return null;
				}
			}
		}

		ObsoleteAndroidBsonSettings ()
		{
		}

		public void FinishMigration ()
		{
			// A failed delete is logged, not thrown. The file can then remain, and the next
			// GetForMigration call would return an instance again.
			try {
				using (var store = IsolatedStorageFile.GetUserStoreForDomain ())
					store.DeleteFile (SETTINGS_PATH);
				Hyena.Log.Info (TAG, "Legacy BSON settings file deleted");
			} catch (Exception e) {
				Hyena.Log.Error (TAG, e, "Unable to delete legacy BSON settings file");
			}
		}

		protected override Stream OpenStream (FileMode mode, FileAccess access)
		{
			// Opens a new stream on each call with the mode and access the caller asks for; the
			// stream is not kept here.
			return new IsolatedStorageFileStream (SETTINGS_PATH, mode, access);
		}
	}
}
