/*
 * Wraps a service object's key string as a value type whose Type comes from the key's first
 * letter, and whose equality and hash follow the string, so keys can serve as dictionary and set
 * members. Null and empty strings both become the null key, which is what Empty holds.
 */
using System;

namespace Selbevio.Data
{
    public enum ObjectType
    {
        Unknown,
        Artist,
        Album,
        Track,
        Playlist,
        User
    }

    // A Selbevio object's key: a letter naming its type, then its number ("t42" is a track).
    public struct ObjectKey : IEquatable<ObjectKey>
    {
        public static readonly ObjectKey Empty = new ObjectKey (null);

        readonly string key;

        public ObjectKey (string key)
        {
            // Null and empty collapse to null, so new ObjectKey ("") equals Empty and hashes to 0.
            this.key = String.IsNullOrEmpty (key) ? null : key;
        }

        public ObjectType Type {
            get {
                // The null key is read as a space and so gives Unknown; "a7" gives Album, "r7"
                // Artist and "s7" User.
                switch (key == null ? ' ' : key [0]) {
                case 'r': return ObjectType.Artist;
                case 'a': return ObjectType.Album;
                case 't': return ObjectType.Track;
                case 'p': return ObjectType.Playlist;
                case 's': return ObjectType.User;
                default: return ObjectType.Unknown;
                }
            }
        }

        public bool Equals (ObjectKey other)
        {
            return key == other.key;
        }

        public override bool Equals (object obj)
        {
            return obj is ObjectKey && Equals ((ObjectKey) obj);
        }

        public override int GetHashCode ()
        {
            return key == null ? 0 : key.GetHashCode ();
        }

        public static bool operator == (ObjectKey a, ObjectKey b)
        {
            return a.key == b.key;
        }

        public static bool operator != (ObjectKey a, ObjectKey b)
        {
            return a.key != b.key;
        }

        public override string ToString ()
        {
            return key;
        }
    }
}
