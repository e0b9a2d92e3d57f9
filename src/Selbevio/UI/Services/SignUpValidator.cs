/*
 * Checks sign-up input: a basic shape test of an email address, and username, password,
 * confirmation, gender and age rules for a profile. Each check returns a translated message for
 * the first rule broken, or null when all pass.
 */
using System;
using System.Linq;
using Vernacular;

namespace Selbevio.UI.Services
{
    // The rules a sign-up must meet before it goes to the service; each check gives the problem, or null.
    public static class SignUpValidator
    {
        public static string CheckEmail (string email)
        {
            int at = email == null ? -1 : email.IndexOf ('@');
            if (at <= 0 || at != email.LastIndexOf ('@') || email.IndexOf ('.', at) < 0 || email.EndsWith ("."))
                return Catalog.GetString ("Please enter a valid email address.");
            return null;
        }

        public static string CheckProfile (string username, string password, string confirm, string gender, DateTime birthdate, DateTime today)
        {
            // Rules run in order and only the first failure is reported. A username needs at least
            // 3 characters, each a letter, digit or underscore.
            if (username == null || username.Length < 3 || !username.All (c => Char.IsLetterOrDigit (c) || c == '_'))
                return Catalog.GetString ("Usernames have at least 3 letters, digits or underscores.");
            if (password == null || password.Length < 6)
                return Catalog.GetString ("Passwords have at least 6 characters.");
            if (password != confirm)
                return Catalog.GetString ("The passwords do not match.");
            // Only the exact strings "m" and "f" pass.
            if (gender != "m" && gender != "f")
                return Catalog.GetString ("Please select your gender.");
            // Compares dates only. Someone born exactly thirteen years before today passes,
            // because equal is not greater; born one day later, they fail.
            if (birthdate.Date > today.Date.AddYears (-13))
                return Catalog.GetString ("You must be at least 13 years old to sign up.");
            return null;
        }
    }
}
