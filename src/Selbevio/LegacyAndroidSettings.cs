/*
 * Keeps the application settings in one Android SharedPreferences file, exposed to the Settings
 * base as an IDictionary through PreferenceProxy. The constructor calls ReloadFromDisk, and
 * OnReloadFromDisk builds the proxy while holding a cross-process mutex named "settings". Every
 * later write also takes that mutex before committing. Values are stored through typed preference
 * setters chosen by the value's TypeCode. Byte arrays become marker-prefixed Base64 strings that
 * are turned back into bytes on every read. When the proxy is created writable it brings older
 * stores forward and stamps SETTINGS_VERSION_KEY with the current version.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Android.Content;
using Android.OS;

using Hyena;

using Selbevio.Local;
using Selbevio.Player;
using Selbevio.UI;
using Selbevio.Util;

namespace Selbevio
{
    public class LegacyAndroidSettings : Settings
    {
        private const string TAG = "LegacyAndroidSettings";

        private const int CURRENT_SETTINGS_VERSION = 2;
        private const string SETTINGS_VERSION_KEY = "AstromechSettingsVersion";

        Context context;
        ProcessMutex mutex;
        PreferenceProxy proxy;

        public LegacyAndroidSettings (Context context)
        {
            this.context = context;
            this.mutex = new ProcessMutex (context, "settings");
            ReloadFromDisk ();
        }

        protected override void OnReloadFromDisk (out IDictionary<string, object> settings, out bool isMigration)
        {
            // Assigned first so the out parameter is set even when building the proxy throws. The
            // exception is only logged, and the proxy field then keeps its previous value.
            settings = null;

            try {
                mutex.Lock ();
                // The field and the out value are one instance, so Clear below empties the same
                // dictionary that the base class holds.
                settings = proxy = new PreferenceProxy (this);
            } catch (Exception e) {
                Log.Warning (TAG, e, "Exception in OnLoad");
            } finally {
                mutex.Release ();
            }

            // Always false here, since migration is done inside the proxy constructor.
            isMigration = false;
        }

        public void Clear ()
        {
            // The proxy is null if no reload ever succeeded, and then Clear does nothing.
            if (proxy != null) {
                proxy.Clear ();
            }
        }

        private class PreferenceProxy : Java.Lang.Object, IDictionary<string, object>
        {
            const string SHARED_PREFERENCES_NAME = "com.selbevio.astromech.settings";
            const string BASE64_ENCODED_MAGIC = "$6c1e1e78-956d-4140-976b-c0701fc403ad$";

            readonly LegacyAndroidSettings settings;
            readonly ISharedPreferences preferences;

            public bool IsReadOnly {
                get { return settings.IsReadOnly; }
            }

            public PreferenceProxy (LegacyAndroidSettings settings)
            {
                this.settings = settings;

                var creationMode = FileCreationMode.Private;
                // From Honeycomb on, MultiProcess is added so that other processes of the app pick
                // up changes to the file.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb) {
                    creationMode |= FileCreationMode.MultiProcess;
                }

                preferences = settings.context.GetSharedPreferences (SHARED_PREFERENCES_NAME, creationMode);

                // Migration writes to the store, so it is skipped for read-only settings. It runs
                // inside the locked block of OnReloadFromDisk, which is why the migration steps
                // call AddWithoutProcessLock.
                if (!IsReadOnly) {
                    // Migrate settings after we are setup
                    MigrateSettings ();
                }
            }

            private void AssertNotReadOnly ()
            {
                if (IsReadOnly) {
                    throw new InvalidOperationException ("PreferenceProxy is Read-Only");
                }
            }

            /// <summary>
            /// Counts the raw stored entries, including the version key written by migration.
            /// </summary>
            public int Count {
                get { return preferences.All.Count; }
            }

            public ICollection<string> Keys {
                get { return preferences.All.Keys; }
            }

            public ICollection<object> Values {
                get {
                    var values = new List<object> ();
                    foreach (var value in preferences.All.Values) {
                        values.Add (Decode (value));
                    }
                    return values;
                }
            }

            /// <summary>
            /// A missing key reads as null instead of throwing. Assigning calls Add, which replaces
            /// any existing value rather than rejecting a duplicate key.
            /// </summary>
            public object this[string key] {
                get {
                    object val;
                    return TryGetValue (key, out val) ? val : null;
                }
                set { Add (key, value); }
            }

            public bool ContainsKey (string key)
            {
                return preferences.Contains (key);
            }

            public bool Contains (KeyValuePair<string, object> item)
            {
                // Only the key is compared. The value in the pair is ignored.
                return ContainsKey (item.Key);
            }

            private object Decode (object value)
            {
                var val = value as string;
                // Only strings that start with the marker are decoded. Every other value,
                // including ordinary strings, is returned unchanged.
                if (val != null && val.StartsWith (BASE64_ENCODED_MAGIC)) {
                    return Convert.FromBase64String (val.Substring (BASE64_ENCODED_MAGIC.Length));
                }
                return value;
            }

            public bool TryGetValue (string key, out object value)
            {
                object val;
                // preferences.All is fetched anew on each call, so every read sees the latest
                // committed state.
                if (!preferences.All.TryGetValue (key, out val)) {
                    value = null;
                    return false;
                }

                value = Decode(val);

                return true;
            }

            public void Add (string key, object value)
            {
                // The read-only check comes before the try, so its InvalidOperationException
                // reaches the caller. Failures inside the try, such as a null key or an
                // unsupported type, are only logged.
                AssertNotReadOnly ();

                try {
                    settings.mutex.Lock ();
                    AddWithoutProcessLock (key, value);
                } catch (Exception e) {
                    Log.Warning (TAG, e, "Exception in Add");
                } finally {
                    settings.mutex.Release ();
                }
            }

            void AddWithoutProcessLock (string key, object value)
            {
                // A null key and an empty key both raise ArgumentNullException.
                if (string.IsNullOrEmpty (key)) {
                    throw new ArgumentNullException ("key");
                } else if (value == null) {
                    throw new ArgumentNullException ("value");
                }

                var type = value.GetType ();
                // An enum reports the TypeCode of its underlying type, so it is stored as that
                // integer and later read back as a number, not as the enum.
                var typeCode = Type.GetTypeCode (type);
                var editor = preferences.Edit ();

                switch (typeCode) {
                    case TypeCode.String: editor.PutString (key, (string)value); break;
                    case TypeCode.Boolean: editor.PutBoolean (key, (bool)value); break;
                    case TypeCode.SByte: editor.PutInt (key, (sbyte)value); break;
                    case TypeCode.Byte: editor.PutInt (key, (byte)value); break;
                    case TypeCode.Int16: editor.PutInt (key, (short)value); break;
                    case TypeCode.UInt16: editor.PutInt (key, (ushort)value); break;
                    case TypeCode.Int32: editor.PutInt (key, (int)value); break;
                    // Unsigned values are reinterpreted with no range check. For example,
                    // 4000000000u is stored as -294967296 and is read back as that int.
                    case TypeCode.UInt32: editor.PutInt (key, (int)(uint)value); break;
                    case TypeCode.Int64: editor.PutLong (key, (long)value); break;
                    case TypeCode.UInt64: editor.PutLong (key, (long)(ulong)value); break;
                    case TypeCode.Single: editor.PutFloat (key, (float)value); break;
                    // Double, Decimal, Char, DateTime and other unlisted types end up here and are
                    // rejected unless the value is a byte array.
                    default: {
                        var bytes = value as byte[];
                        if (bytes == null) {
                            throw new ArgumentException (
                                string.Format ("unsupported data type '{0}'", type.FullName),
                                "value"
                            );
                        }

                        editor.PutString (key, BASE64_ENCODED_MAGIC + Convert.ToBase64String (bytes));
                        break;
                    }
                }

                // Commit writes synchronously, so the change is on disk before the method returns.
                editor.Commit ();
            }

            public void Add (KeyValuePair<string, object> item)
            {
                Add (item.Key, item.Value);
            }

            public bool Remove (string key)
            {
                AssertNotReadOnly ();

                try {
                    settings.mutex.Lock ();
                    // Returns the result of Commit, or false when an exception is caught. Removing
                    // a key that does not exist still commits.
                    return preferences.Edit ().Remove (key).Commit ();
                } catch (Exception e) {
                    Log.Warning (TAG, e, "Exception in Remove");
                    return false;
                } finally {
                    settings.mutex.Release ();
                }
            }

            public bool Remove (KeyValuePair<string, object> item)
            {
                return Remove (item.Key);
            }

            public void Clear ()
            {
                AssertNotReadOnly ();

                try {
                    settings.mutex.Lock ();
                    preferences.Edit ().Clear ().Commit ();
                } catch (Exception e) {
                    Log.Warning (TAG, e, "Exception in Clear");
                } finally {
                    settings.mutex.Release ();
                }
            }

            public IEnumerator<KeyValuePair<string, object>> GetEnumerator ()
            {
                // Values are decoded as they are yielded, so byte arrays come back as byte[] and
                // not as stored strings.
                foreach (KeyValuePair<string, object> pref in preferences.All) {
                    yield return new KeyValuePair<string, object>(pref.Key, Decode (pref.Value));
                }
            }

            IEnumerator IEnumerable.GetEnumerator ()
            {
                return GetEnumerator ();
            }

            public void CopyTo (KeyValuePair<string, object>[] array, int arrayIndex)
            {
                // Writes the entries in enumeration order, starting at arrayIndex.
                var index = arrayIndex;
                foreach (var pref in this) {
                    array[index++] = pref;
                }
            }

            private void MigrateSettings ()
            {
                // A missing version key counts as 0. For 0, the BSON store is tried first and the
                // old preferences file only if that fails. A store at version 1 gets no data step
                // and is only stamped with version 2.
                var version = (int)(this[SETTINGS_VERSION_KEY] ?? 0);

                if (version >= CURRENT_SETTINGS_VERSION) {
                    return;
                } else if (version == 0) {
                    if (!MigrateSettings_v1 ()) {
                        MigrateSettings_v0 ();
                    }
                }

                version = CURRENT_SETTINGS_VERSION;
                AddWithoutProcessLock (SETTINGS_VERSION_KEY, version);
                Log.Info (TAG, "Migrated to version {0}", version);
            }

            /// <summary>
            /// Returns false when there is nothing to migrate or the copy fails, and the caller
            /// then falls back to v0. FinishMigration runs only after every entry has been copied.
            /// </summary>
            private bool MigrateSettings_v1 ()
            {
                var migration = ObsoleteAndroidBsonSettings.GetForMigration ();
                if (migration == null) {
                    return false;
                }

                var success = true;

                try {
                    foreach (var setting in migration) {
                        AddWithoutProcessLock (setting.Key, setting.Value);
                    }

                    migration.FinishMigration ();
                } catch (Exception e) {
                    Log.Error (TAG, e, "Unable to MigrateSettings_v1");
                    success = false;
                }

                return success;
            }

            private bool MigrateSettings_v0 ()
            {
                var prefs = settings.context.GetSharedPreferences ("com.selbevio.android.settings", FileCreationMode.Private);
                if (prefs == null) {
                    return false;
                }

                var userName = prefs.GetString ("userName", null);
                var password = prefs.GetString ("password", null);
                // A missing integer reads as -1, so the range checks below skip settings that were
                // never stored.
                var enableAutoSync = prefs.GetInt ("backgroundSync", -1);
                var enableHighQualityStream = prefs.GetInt ("highQualityStream2", -1);

                // Credentials are copied only when both are non-empty. The password passes through
                // SecureString before it is stored.
                if (!String.IsNullOrEmpty (userName) && !String.IsNullOrEmpty (password)) {
                    AddWithoutProcessLock ("Email", userName);
                    AddWithoutProcessLock ("Password", settings.SecureString (password));
                    Log.Info (TAG, "Migrated Email/Password from Legacy Selbevio: {0}", userName);
                }

                // Old codes 0, 1 and 2 map to Disabled, Albums and Playlists. Values outside that
                // range are dropped.
                if (enableAutoSync >= 0 && enableAutoSync <= 2) {
                    var val = AutoSyncSetting.Albums;
                    switch (enableAutoSync) {
                        case 0: val = AutoSyncSetting.Disabled; break;
                        case 1: val = AutoSyncSetting.Albums; break;
                        case 2: val = AutoSyncSetting.Playlists; break;
                    }

                    AddWithoutProcessLock ("EnableAutoSyncing", val);
                    Log.Info (TAG, "Migrated Auto Sync Setting from Legacy Selbevio: {0}->{1}", enableAutoSync, val);
                }

                // Old codes 0, 1 and 2 map to Disabled, Albums and Full.
                if (enableHighQualityStream >= 0 && enableHighQualityStream <= 2) {
                    var val = HighQualityStreamSetting.Albums;
                    switch (enableHighQualityStream) {
                        case 0: val = HighQualityStreamSetting.Disabled; break;
                        case 1: val = HighQualityStreamSetting.Albums; break;
                        case 2: val = HighQualityStreamSetting.Full; break;
                    }

                    AddWithoutProcessLock ("EnableHighQualityStreams", val);
                    Log.Info (TAG, "Migrated High Quality Stream setting from Legacy Selbevio: {0}->{1}", enableHighQualityStream, val);
                }

                // clear the previous settings
                prefs.Edit ().Clear ().Commit ();
                // The old file has been emptied just before this point, so a later run finds no
                // legacy values in it.
                return true;
            }
        }
    }
}
