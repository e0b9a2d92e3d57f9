// Stand-in for android.net.Uri.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        readonly string text;

        Uri (string text)
        {
            this.text = text;
        }

        public static Uri Parse (string uriString)
        {
            return new Uri (uriString);
        }

        IList<string> Segments {
            get {
                var rest = text;
                // Text without "://", such as "tel:123", is taken whole as a path, so its last
                // segment is "tel:123" where Android gives null.
                int scheme = rest.IndexOf ("://", StringComparison.Ordinal);
                if (scheme >= 0) {
                    rest = rest.Substring (scheme + 3);
                    int slash = rest.IndexOf ('/');
                    rest = slash < 0 ? "" : rest.Substring (slash);
                }
                rest = rest.Split ('?', '#') [0];
                return rest.Split (new [] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select (System.Uri.UnescapeDataString).ToList ();
            }
        }

        public string LastPathSegment {
            get { return Segments.LastOrDefault (); }
        }

        public override string ToString ()
        {
            return text;
        }
    }
}
