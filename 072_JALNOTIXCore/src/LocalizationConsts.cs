/*
 * Culture names for the Russian and US English locales.
 */
namespace JALNOTIX.Core
{
    public class LocalizationConsts
    {
        public const string RuLocale = "ru-RU";
        public const string EnLocale = "en-US";
    }
}
