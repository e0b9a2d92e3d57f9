/*
 * Base model for service objects: the key is fixed at construction, then Load copies the name and
 * icon from the JSON, lets a subclass read more through OnLoad, and only then marks the object
 * loaded. JsonExtensions read typed fields from a JsonObject, giving a default for a null object,
 * a missing name or a null value, and converting other value types with the invariant culture.
 */
using System;
using System.Collections.Generic;
using Hyena.Json;

namespace Selbevio.Data
{
    // An object of the Selbevio service, filled from the service's JSON for it.
    public class ObjectModel
    {
        public ObjectModel (string key) : this (new ObjectKey (key))
        {
        }

        public ObjectModel (ObjectKey key)
        {
            ObjectKey = key;
        }

        public ObjectKey ObjectKey { get; private set; }
        public ObjectType Type { get { return ObjectKey.Type; } }
        public string Name { get; protected set; }
        public Uri IconUri { get; private set; }
        public bool IsLoaded { get; private set; }

        // The service's JSON for the object, as last loaded.
        internal JsonObject Json { get; private set; }

        internal void Load (JsonObject json)
        {
            Json = json;
            Name = json.Get<string> ("name");
            var icon = json.Get<string> ("icon");
            // A missing icon leaves IconUri null; an icon string that isn't an absolute URI makes
            // new Uri throw, after Json and Name are already replaced, and the object stays
            // unloaded.
            IconUri = icon == null ? null : new Uri (icon);
            OnLoad (json);
            // Set last, so IsLoaded is true only once OnLoad has returned without throwing.
            IsLoaded = true;
        }

        protected virtual void OnLoad (JsonObject json)
        {
        }

        public override string ToString ()
        {
            return String.Format ("{0} ({1})", Name, ObjectKey);
        }
    }

    static class JsonExtensions
    {
        public static T Get<T> (this JsonObject json, string name, T defaultValue = default (T))
        {
            object value;
            if (json == null || !json.TryGetValue (name, out value) || value == null)
                return defaultValue;
            // A value already of type T passes straight through; any other, such as a numeric
            // value asked for as long, goes through Convert.ChangeType, which throws when no
            // conversion exists.
            if (value is T)
                return (T) value;
            return (T) Convert.ChangeType (value, typeof (T), System.Globalization.CultureInfo.InvariantCulture);
        }

        public static ObjectKey GetKey (this JsonObject json, string name)
        {
            return new ObjectKey (json.Get<string> (name));
        }

        public static List<ObjectKey> GetKeys (this JsonObject json, string name)
        {
            var keys = new List<ObjectKey> ();
            var array = json.Get<JsonArray> (name);
            // A missing array gives an empty list, never null; each element is cast to string, so
            // a null element becomes Empty and a non-string element throws.
            if (array != null)
                foreach (var key in array)
                    keys.Add (new ObjectKey ((string) key));
            return keys;
        }
    }
}
