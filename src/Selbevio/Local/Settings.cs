/*
 * Keeps settings in an in-memory dictionary that every read and write locks on the instance. A
 * subclass fills the dictionary through OnReloadFromDisk and mirrors each change to its store
 * through OnSet and OnRemove, which run inside the lock. PropertyChanged is raised only after the
 * lock is released. Typed reads turn the stored object into the requested type. Secrets are kept
 * as encrypted byte arrays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Selbevio.Net.Secret;

namespace Selbevio.Local
{
    public interface ISettings : INotifyPropertyChanged, IEnumerable<KeyValuePair<string, object>>
    {
        object this [string key] { get; set; }
        T Get<T> (string key, T defaultValue = default (T));
        bool TryGetValue<T> (string key, out T value);
        bool Remove (string key);
        void ReloadFromDisk ();
    }

    // Settings held in memory as a dictionary, which a subclass loads and may write through.
    public abstract class Settings : ISettings
    {
        /// <summary>
        /// Replaced as a whole by ReloadFromDisk, so a reader holding the lock never sees a
        /// half-loaded dictionary.
        /// </summary>
        IDictionary<string, object> values = new Dictionary<string, object> ();

        public bool IsReadOnly { get; protected set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public void ReloadFromDisk ()
        {
            IDictionary<string, object> loaded;
            bool is_migration;
            OnReloadFromDisk (out loaded, out is_migration);
            // The swap happens under the lock, but loading happens outside it. A null result from
            // the subclass leaves the settings empty rather than null.
            lock (this)
                values = loaded ?? new Dictionary<string, object> ();
        }

        protected abstract void OnReloadFromDisk (out IDictionary<string, object> settings, out bool isMigration);

        protected virtual void OnSet (string key, object value)
        {
        }

        protected virtual void OnRemove (string key)
        {
        }

        public object this [string key] {
            get {
                object value;
                return TryGetValue (key, out value) ? value : null;
            }
            set { Set (key, value); }
        }

        public void Set (string key, object value)
        {
            // The read-only check comes before the lock, so a read-only instance never reaches
            // OnSet and its store is never written.
            if (IsReadOnly)
                throw new InvalidOperationException ("Settings are read-only");
            // OnSet runs inside the lock, so writes reach the store in the same order as the
            // in-memory updates. If OnSet throws, the dictionary already holds the new value and
            // no event is raised.
            lock (this) {
                values [key] = value;
                OnSet (key, value);
            }
            // Raised outside the lock, so a handler may read or write settings without contending
            // with this call.
            OnPropertyChanged (key);
        }

        public bool Remove (string key)
        {
            bool removed;
            lock (this) {
                removed = values.Remove (key);
                if (removed)
                    OnRemove (key);
            }
            if (removed)
                OnPropertyChanged (key);
            return removed;
        }

        public bool TryGetValue<T> (string key, out T value)
        {
            object raw;
            lock (this) {
                // A stored null counts as missing, so Get returns its default and the indexer
                // returns null.
                if (!values.TryGetValue (key, out raw) || raw == null) {
                    value = default (T);
                    return false;
                }
            }
            value = Convert<T> (raw);
            return true;
        }

        public T Get<T> (string key, T defaultValue = default (T))
        {
            T value;
            return TryGetValue (key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Tries a direct cast first, then conversion. For example, a stored long 3 read as int
        /// goes through ChangeType. A stored "Wifi" read as an enum goes through Enum.Parse. A
        /// stored int read as an enum? goes through Enum.ToObject on the enum type.
        /// </summary>
        static T Convert<T> (object raw)
        {
            if (raw is T)
                return (T) raw;
            var type = Nullable.GetUnderlyingType (typeof (T)) ?? typeof (T);
            if (type.IsEnum)
                return (T) (raw is string ? Enum.Parse (type, (string) raw) : Enum.ToObject (type, raw));
            return (T) System.Convert.ChangeType (raw, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        // A secret (a password) as it is kept: encrypted bytes.
        public object SecureString (string value)
        {
            return CryptoHelper.Encrypt (CryptoHelper.AES_KEY, Encoding.UTF8.GetBytes (value));
        }

        public string UnsecureString (object value)
        {
            var bytes = value as byte [];
            // A value that is not a byte array comes back as the string it is, or null if it is
            // neither.
            return bytes == null ? value as string : Encoding.UTF8.GetString (CryptoHelper.Decrypt (CryptoHelper.AES_KEY, bytes));
        }

        protected void OnPropertyChanged (string key)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler (this, new PropertyChangedEventArgs (key));
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator ()
        {
            // Enumerates a copy taken under the lock, so callers may change settings while
            // iterating.
            lock (this)
                return new List<KeyValuePair<string, object>> (values).GetEnumerator ();
        }

        IEnumerator IEnumerable.GetEnumerator ()
        {
            return GetEnumerator ();
        }
    }
}
