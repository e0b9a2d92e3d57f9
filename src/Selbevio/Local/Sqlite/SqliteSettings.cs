/*
 * Stores each setting as a row of a SQLite table with columns key, type and value. Every load,
 * write and delete opens its own connection and creates the table if it is missing.
 * OnReloadFromDisk reads every row, and Decode rebuilds each object from its type name and text.
 * Open must run first: it loads the values and, only when writable, then lets a subclass migrate
 * older settings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Data.Sqlite;

namespace Selbevio.Local.Sqlite
{
    // Settings in a SQLite database, each value kept as its type and its text.
    public class SqliteSettings : Settings
    {
        readonly string path;

        public SqliteSettings (string path, bool readOnly)
        {
            this.path = path;
            IsReadOnly = readOnly;
        }

        /// <summary>
        /// Returns an open connection that the caller owns and must dispose.
        /// </summary>
        SqliteConnection Connect ()
        {
            var connection = new SqliteConnection ("Data Source=" + path);
            connection.Open ();
            var create = connection.CreateCommand ();
            create.CommandText = "CREATE TABLE IF NOT EXISTS settings (key TEXT PRIMARY KEY, type TEXT, value TEXT)";
            create.ExecuteNonQuery ();
            return connection;
        }

        // Loads the settings, then lets a subclass migrate older ones into them.
        public void Open ()
        {
            // Loading comes first, so a migration can see and overwrite what is already stored.
            ReloadFromDisk ();
            if (!IsReadOnly)
                OnMigrateSettings ();
        }

        protected virtual void OnMigrateSettings ()
        {
        }

        protected override void OnReloadFromDisk (out IDictionary<string, object> settings, out bool isMigration)
        {
            settings = new Dictionary<string, object> ();
            isMigration = false;
            using (var connection = Connect ()) {
                var select = connection.CreateCommand ();
                select.CommandText = "SELECT key, type, value FROM settings";
                using (var reader = select.ExecuteReader ())
                    while (reader.Read ())
                        settings [reader.GetString (0)] = Decode (reader.GetString (1), reader.GetString (2));
            }
        }

        protected override void OnSet (string key, object value)
        {
            using (var connection = Connect ()) {
                var command = connection.CreateCommand ();
                command.CommandText = "INSERT OR REPLACE INTO settings (key, type, value) VALUES ($key, $type, $value)";
                command.Parameters.AddWithValue ("$key", key);
                // Byte arrays are tagged "bytes"; other values are tagged with their TypeCode
                // name. An enum reports its underlying code, so an int-backed enum is tagged
                // "Int32".
                command.Parameters.AddWithValue ("$type", value is byte [] ? "bytes" : Type.GetTypeCode (value.GetType ()).ToString ());
                // Uses the invariant culture, so 1.5 is stored as "1.5" in any locale. Enums are
                // stored as their number, for example "2", and Settings.Convert later turns that
                // back into the enum.
                command.Parameters.AddWithValue ("$value", value is byte [] ? Convert.ToBase64String ((byte []) value)
                    : Convert.ToString (value.GetType ().IsEnum ? (object) Convert.ToInt64 (value) : value, CultureInfo.InvariantCulture));
                command.ExecuteNonQuery ();
            }
        }

        protected override void OnRemove (string key)
        {
            using (var connection = Connect ()) {
                var command = connection.CreateCommand ();
                command.CommandText = "DELETE FROM settings WHERE key = $key";
                command.Parameters.AddWithValue ("$key", key);
                command.ExecuteNonQuery ();
            }
        }

        static object Decode (string type, string value)
        {
            if (type == "bytes")
                return Convert.FromBase64String (value);
            // For example, ("Int32", "42") becomes the int 42, and ("bytes", base64 text) becomes
            // the decoded byte array.
            return Convert.ChangeType (value, (TypeCode) Enum.Parse (typeof (TypeCode), type), CultureInfo.InvariantCulture);
        }
    }
}
