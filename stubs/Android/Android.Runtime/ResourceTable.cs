// Part of the Android stand-in: the app's resources, named by its Resource class (R) and read from
// the Resources/ folder that the build copies beside the app.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.Runtime
{
    static class ResourceTable
    {
        static Type resource_class;
        static string folder;
        static Dictionary<int, Tuple<string, string>> names;   // id -> (R's type, name)
        static Dictionary<string, string> values;              // "string/name" -> text

        // The app's assembly holds R as <namespace>.Resource; its Resources/ folder lies beside it.
        public static void Load (Assembly app)
        {
            resource_class = app.GetTypes ().First (t => t.Name == "Resource" && t.GetNestedType ("String") != null);
            folder = Path.Combine (Path.GetDirectoryName (app.Location), "Resources");
            names = new Dictionary<int, Tuple<string, string>> ();
            foreach (var type in resource_class.GetNestedTypes ())
                foreach (var field in type.GetFields (BindingFlags.Public | BindingFlags.Static))
                    if (field.FieldType == typeof (int))
                        names [(int) field.GetValue (null)] = Tuple.Create (type.Name, field.Name);
            values = new Dictionary<string, string> ();
            var value_folder = Path.Combine (folder, "values");
            if (Directory.Exists (value_folder))
                foreach (var file in Directory.GetFiles (value_folder, "*.xml"))
                    foreach (var element in XDocument.Load (file).Root.Elements ())
                        values [element.Name.LocalName + "/" + (string) element.Attribute ("name")] = element.Value;
        }

        public static string NameOf (int id)
        {
            Tuple<string, string> name;
            return names != null && names.TryGetValue (id, out name) ? name.Item2 : null;
        }

        public static int IdOf (string type, string name)
        {
            var field = resource_class.GetNestedType (type)?.GetField (name);
            return field == null ? 0 : (int) field.GetValue (null);
        }

        static readonly Dictionary<string, string> r_types = new Dictionary<string, string> {
            { "id", "Id" }, { "string", "String" }, { "drawable", "Drawable" }, { "layout", "Layout" },
            { "color", "Color" }, { "dimen", "Dimension" }, { "style", "Style" }, { "anim", "Animation" },
            { "menu", "Menu" }, { "integer", "Integer" }
        };

        // "@+id/name", "@string/name", "@android:id/name", ...: the id the reference names.
        public static int Reference (string value)
        {
            var parts = value.TrimStart ('@', '+').Split ('/');
            var kind = parts [0];
            if (kind.StartsWith ("android:")) {
                var field = typeof (Android.Resource).GetNestedType (r_types [kind.Substring (8)])?.GetField (ToPascal (parts [1]));
                return field == null ? 0 : (int) field.GetValue (null);
            }
            return IdOf (r_types [kind], parts [1]);
        }

        static string ToPascal (string name)
        {
            return String.Concat (name.Split ('_').Select (p => p.Length == 0 ? p : Char.ToUpperInvariant (p [0]) + p.Substring (1)));
        }

        // An attribute's text: a string resource it names, or the text itself.
        public static string Text (string value)
        {
            if (value == null || !value.StartsWith ("@string/"))
                return value;
            return Value ("string", Reference (value));
        }

        // kind is the XML element of values/ ("string", "color", "dimen", "integer").
        public static string Value (string kind, int id)
        {
            string value;
            var name = NameOf (id);
            if (name == null || !values.TryGetValue (kind + "/" + name, out value))
                throw new Android.Content.Res.Resources.NotFoundException ("Resource ID #0x" + id.ToString ("x"));
            return value;
        }

        public static string Folder {
            get { return folder; }
        }
    }
}
