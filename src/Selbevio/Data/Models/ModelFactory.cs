using System;
using System.Collections.Generic;
using Hyena.Json;
using Selbevio.Data;

namespace Selbevio.Data.Models
{
    // One model instance per key, so every screen sees the same object.
    public static class ModelFactory
    {
        /// <summary>
        /// Entries are never removed, so an instance lives as long as the process.
        /// </summary>
        static readonly Dictionary<ObjectKey, ObjectModel> instances = new Dictionary<ObjectKey, ObjectModel> ();

        public static T GetInstance<T> (ObjectKey key) where T : ObjectModel
        {
            // A key of another type gives null rather than throwing.
            return GetInstance (key) as T;
        }

        public static ObjectModel GetInstance (ObjectKey key)
        {
            lock (instances) {
                ObjectModel model;
                // The check and the creation share the lock, so two threads asking for one key get
                // the same instance.
                if (!instances.TryGetValue (key, out model))
                    instances [key] = model = Create (key);
                return model;
            }
        }

        static ObjectModel Create (ObjectKey key)
        {
            switch (key.Type) {
            case ObjectType.Artist: return new Artist (key);
            case ObjectType.Album: return new Album (key);
            case ObjectType.Track: return new Track (key);
            case ObjectType.Playlist: return new Playlist (key);
            case ObjectType.User: return new User (key);
            // A key with an unknown type letter gives a plain ObjectModel.
            default: return new ObjectModel (key);
            }
        }

        // The instance for the object the JSON describes, filled from it.
        public static ObjectModel FromJson (JsonObject json)
        {
            var model = GetInstance (json.GetKey ("key"));
            // Locking the instance keeps two loads of the same object from interleaving.
            lock (model)
                model.Load (json);
            return model;
        }

        public static T FromJson<T> (object json) where T : ObjectModel
        {
            // JSON that is not an object, null included, gives null.
            return json is JsonObject ? FromJson ((JsonObject) json) as T : null;
        }

        // A copy of its own, filled from the JSON, that other answers leave as it is.
        public static T Copy<T> (JsonObject json) where T : ObjectModel
        {
            // The copy never enters the shared instances. A type other than T gives null, left
            // unloaded.
            var copy = Create (json.GetKey ("key")) as T;
            if (copy != null)
                copy.Load (json);
            return copy;
        }
    }
}
