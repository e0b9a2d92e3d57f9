// Stand-in for Vernacular.AndroidCatalog: finds a message's translation among the app's string resources.
using System;
using System.Reflection;
using System.Text;

using Android.Content.Res;

namespace Vernacular
{
    public class AndroidCatalog : Catalog
    {
        readonly Resources resources;
        readonly Type string_resource_type;

        public AndroidCatalog (Resources resources, Type stringResourceType)
        {
            this.resources = resources;
            string_resource_type = stringResourceType;
        }

        // "{0}'s Queue" -> "Vernacular_P0_123012539sQueue": letters and digits kept, white space
        // dropped, any other character written as its decimal code.
        static string GetResourceName (string message, LanguageGender gender, int pluralOrder)
        {
            var name = new StringBuilder ("Vernacular_P").Append (pluralOrder).Append ('_');
            if (gender == LanguageGender.Masculine)
                name.Append ("M_");
            else if (gender == LanguageGender.Feminine)
                name.Append ("F_");
            foreach (var c in message) {
                if (Char.IsLetterOrDigit (c))
                    name.Append (c);
                else if (!Char.IsWhiteSpace (c))
                    name.Append ((int) c);
            }
            return name.ToString ();
        }

        protected override string CoreGetString (string message, LanguageGender gender, int pluralOrder)
        {
            var field = string_resource_type.GetField (GetResourceName (message, gender, pluralOrder),
                BindingFlags.Public | BindingFlags.Static);
            if (field == null)
                return null;
            try {
                return resources.GetString ((int) field.GetValue (null));
            } catch (Resources.NotFoundException) {
                return null;
            }
        }
    }
}
