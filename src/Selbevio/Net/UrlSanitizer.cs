using System;

namespace Selbevio.Net
{
    // A Selbevio link as the path it names: "http://selbevio.example/artist/X/?ref=y" -> "/artist/X/".
    public static class UrlSanitizer
    {
        public static string Sanitize (string url)
        {
            Uri uri;
            // Strings that are not absolute URIs lose their query and fragment by hand, so
            // "artist/X?ref=y" becomes "/artist/X/".
            var path = Uri.TryCreate (url, UriKind.Absolute, out uri) ? uri.AbsolutePath : url.Split ('?', '#') [0];
            if (!path.StartsWith ("/"))
                path = "/" + path;
            return path.EndsWith ("/") ? path : path + "/";
        }
    }
}
