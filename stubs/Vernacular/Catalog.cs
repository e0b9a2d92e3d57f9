// Stand-in for Vernacular.Catalog: the static face through which Selbevio localizes its messages.
using System;

namespace Vernacular
{
    public enum LanguageGender
    {
        Neutral,
        Masculine,
        Feminine
    }

    public interface IProvidesGender
    {
        LanguageGender Gender { get; }
    }

    public abstract class Catalog
    {
        public static Catalog Implementation { get; set; }

        public Func<string, string> MessageFilter { get; set; }

        // Returns null when the catalog holds no translation of the message.
        protected abstract string CoreGetString (string message, LanguageGender gender, int pluralOrder);

        static string Lookup (string message, LanguageGender gender, int pluralOrder, string fallback)
        {
            var catalog = Implementation;
            if (catalog == null)
                return fallback;
            var result = catalog.CoreGetString (message, gender, pluralOrder) ?? fallback;
            return catalog.MessageFilter == null ? result : catalog.MessageFilter (result);
        }

        public static string GetString (string message, string comment = null)
        {
            return Lookup (message, LanguageGender.Neutral, 0, message);
        }

        public static string GetPluralString (string singularMessage, string pluralMessage, int n, string comment = null)
        {
            return Lookup (singularMessage, LanguageGender.Neutral, n == 1 ? 0 : 1, n == 1 ? singularMessage : pluralMessage);
        }

        public static string GetGenderString (IProvidesGender provider, string message, string comment = null)
        {
            return Lookup (message, GenderOf (provider), 0, message);
        }

        public static string GetGenderString (IProvidesGender provider, string masculineMessage,
            string feminineMessage, string comment)
        {
            var gender = GenderOf (provider);
            var message = gender == LanguageGender.Feminine ? feminineMessage : masculineMessage;
            return Lookup (message, gender, 0, message);
        }

        public static string Format (string format, params object [] args)
        {
            return String.Format (format, args);
        }

        static LanguageGender GenderOf (IProvidesGender provider)
        {
            return provider == null ? LanguageGender.Neutral : provider.Gender;
        }
    }
}
