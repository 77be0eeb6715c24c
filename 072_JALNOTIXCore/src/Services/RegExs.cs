/*
 * Validation patterns. A name matches only if it uses solely Cyrillic or solely Latin letters, and
 * an empty name also matches. A SNILS number looks like 123-456-789 01.
 */
namespace JALNOTIX.Core.Services
{
    public static class RegExs
    {
        public const string NameRegEx = @"^([ЁёА-я]+(?:[ -][ЁёА-я]+)*[ -]?)?$|^([A-Za-z]+(?:[ -][A-Za-z]+)*[ -]?)?$";

        public const string SnilsRegEx = @"^\d{3}-\d{3}-\d{3}[ -]\d{2}$";
    }
}
