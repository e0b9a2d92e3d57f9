// Stand-in for android.os.Bundle: a map of keys to plain values.
using System.Collections.Generic;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values;

        public Bundle ()
        {
            Values = new Dictionary<string, object> ();
        }

        public Bundle (Bundle other)
        {
            Values = new Dictionary<string, object> (other.Values);
        }

        public bool ContainsKey (string key)
        {
            return Values.ContainsKey (key);
        }

        public Java.Lang.Object Get (string key)
        {
            object value;
            // Strings and booleans stored here come back as null, since they are not
            // Java.Lang.Object, whereas Android's Bundle returns any stored value.
            return Values.TryGetValue (key, out value) ? value as Java.Lang.Object : null;
        }

        public string GetString (string key)
        {
            object value;
            return Values.TryGetValue (key, out value) ? value as string : null;
        }

        public void PutString (string key, string value)
        {
            Values [key] = value;
        }

        public bool GetBoolean (string key)
        {
            object value;
            return Values.TryGetValue (key, out value) && value is bool && (bool) value;
        }

        public void PutBoolean (string key, bool value)
        {
            Values [key] = value;
        }
    }
}
