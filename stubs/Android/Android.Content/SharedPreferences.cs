// Stand-in for android.content.SharedPreferences: a file of typed values, read anew on every access so
// that the app's processes see each other's changes (MultiProcess).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;

namespace Android.Content
{
    public interface ISharedPreferences
    {
        IDictionary<string, object> All { get; }
        ISharedPreferencesEditor Edit ();
        string GetString (string key, string defValue);
        int GetInt (string key, int defValue);
        bool Contains (string key);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString (string key, string value);
        ISharedPreferencesEditor PutBoolean (string key, bool value);
        ISharedPreferencesEditor PutInt (string key, int value);
        ISharedPreferencesEditor PutLong (string key, long value);
        ISharedPreferencesEditor PutFloat (string key, float value);
        ISharedPreferencesEditor Remove (string key);
        ISharedPreferencesEditor Clear ();
        bool Commit ();
    }

    sealed class SharedPreferences : ISharedPreferences
    {
        static readonly object file_lock = new object ();
        readonly string path;

        public SharedPreferences (string path)
        {
            this.path = path;
        }

        public IDictionary<string, object> All {
            get {
                var values = new Dictionary<string, object> ();
                lock (file_lock) {
                    if (!File.Exists (path))
                        return values;
                    foreach (var e in XDocument.Load (path).Root.Elements ()) {
                        string name = (string) e.Attribute ("name"), value = (string) e.Attribute ("value");
                        switch (e.Name.LocalName) {
                        case "string": values [name] = e.Value; break;
                        case "boolean": values [name] = Boolean.Parse (value); break;
                        case "int": values [name] = Int32.Parse (value, CultureInfo.InvariantCulture); break;
                        case "long": values [name] = Int64.Parse (value, CultureInfo.InvariantCulture); break;
                        case "float": values [name] = Single.Parse (value, CultureInfo.InvariantCulture); break;
                        }
                    }
                }
                return values;
            }
        }

        public ISharedPreferencesEditor Edit ()
        {
            return new Editor (this);
        }

        /// <summary>
        /// A value of another type under the key gives defValue here; Android throws
        /// ClassCastException.
        /// </summary>
        public string GetString (string key, string defValue)
        {
            object value;
            return All.TryGetValue (key, out value) && value is string ? (string) value : defValue;
        }

        public bool Contains (string key)
        {
            return All.ContainsKey (key);
        }

        /// <summary>
        /// A value of another type gives defValue; Android throws ClassCastException.
        /// </summary>
        public int GetInt (string key, int defValue)
        {
            object value;
            return All.TryGetValue (key, out value) && value is int ? (int) value : defValue;
        }

        void Write (IDictionary<string, object> values)
        {
            var map = new XElement ("map");
            foreach (var pair in values) {
                var value = pair.Value;
                if (value is string) {
                    map.Add (new XElement ("string", new XAttribute ("name", pair.Key), value));
                    continue;
                }
                string kind = value is bool ? "boolean" : value is int ? "int" : value is long ? "long" : "float";
                map.Add (new XElement (kind, new XAttribute ("name", pair.Key),
                    new XAttribute ("value", Convert.ToString (value, CultureInfo.InvariantCulture).ToLowerInvariant ())));
            }
            new XDocument (map).Save (path);
        }

        sealed class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences preferences;
            readonly Dictionary<string, object> changes = new Dictionary<string, object> ();
            readonly List<string> removals = new List<string> ();
            bool clear;

            public Editor (SharedPreferences preferences)
            {
                this.preferences = preferences;
            }

            ISharedPreferencesEditor Put (string key, object value)
            {
                changes [key] = value;
                return this;
            }

            public ISharedPreferencesEditor PutString (string key, string value) { return Put (key, value); }
            public ISharedPreferencesEditor PutBoolean (string key, bool value) { return Put (key, value); }
            public ISharedPreferencesEditor PutInt (string key, int value) { return Put (key, value); }
            public ISharedPreferencesEditor PutLong (string key, long value) { return Put (key, value); }
            public ISharedPreferencesEditor PutFloat (string key, float value) { return Put (key, value); }

            public ISharedPreferencesEditor Remove (string key)
            {
                removals.Add (key);
                return this;
            }

            public ISharedPreferencesEditor Clear ()
            {
                clear = true;
                return this;
            }

            /// <summary>
            /// This always returns true, and a failed write throws out of here; Android's commit
            /// returns false instead.
            /// </summary>
            public bool Commit ()
            {
                lock (file_lock) {
                    var values = clear ? new Dictionary<string, object> () : preferences.All;
                    // All removals run before all puts, whatever order they were called in.
                    // Remove("a") after PutInt("a", 1) still leaves a = 1, while Android keeps
                    // only the last call for each key.
                    foreach (var key in removals)
                        values.Remove (key);
                    foreach (var pair in changes)
                        values [pair.Key] = pair.Value;
                    preferences.Write (values);
                }
                return true;
            }
        }
    }
}
