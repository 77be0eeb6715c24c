/*
 * Supplies a fixed, case-insensitive lookup from catalogue area names to image class names, plus
 * two constant defaults. The tree builder matches branch names against it and reads the pseudo-key
 * default-icon-for-personal-courses for children of personal branches.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    using System;
    using System.Collections.Generic;

    public static class ExamAreaImageProvider
    {
        /// <summary>
        /// A constant returned on every call, and not one of the dictionary's values.
        /// </summary>
        public static string DefaultImage
        {
            get { return "branch-universal-img"; }
        }

        public static string DefaultAreaName
        {
            get { return "Курс не найден в каталоге"; }
        }

        /// <summary>
        /// OrdinalIgnoreCase makes lookups ignore letter case. Several names may map to the same
        /// class, but a repeated key would throw while the static type initializes.
        /// </summary>
        private static Dictionary<string, string> _areaImgsDict =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "Промышленная безопасность", "branch-industrial-safety-img" },
                { "Энергетическая безопасность", "branch-energy-security-img" },
                { "Охрана труда", "branch-occupational-safety-img" },
                { "Пожарная безопасность", "branch-fire-safety-img" },
                { "Экологическая безопасность", "branch-environmental-security-img" },
                { "Тестовые задания для внеочередной проверки знаний по новым требованиям", "branch-test-assignments-img" },
                { "Безопасность гидротехнических сооружений", "branch-safety-hydraulic-structures-img" },
                { "Гражданская оборона и защита от чрезвычайных ситуаций природного и техногенного характера", "branch-civil-defense-img" },
                { "Транспортная безопасность", "branch-transport-safety-img" },
                { "Управленческая безопасность", "branch-management-security-img" },
                { "Информационная безопасность", "branch-information-security-img" },
                { "Дополнительное профессиональное образование в области промышленной безопасности", "branch-additional-education-img" },
                { "Дополнительное профессиональное образование в области пожарной безопасности", "branch-additional-education-img"},
                { "Дополнительное профессиональное образование в области экологической безопасности", "branch-additional-education-img" },
                { "Безопасность дорожного движения", "branch-transport-safety-img" },
                { "Гражданская оборона и защита от чрезвычайных ситуаций (ГО и ЧС)", "branch-civil-defense-img" },
                { "Антитеррористическая безопасность", "branch-Anti-terrorism-security-img" },
                { "default-icon-for-personal-courses", "branch-test-assignments-img" } //Куда выводить те курсы у которых ничего не указано.
            };

        /// <summary>
        /// Returns the shared static instance itself, not a copy, so anything a caller adds or
        /// removes changes lookups for every other caller.
        /// </summary>
        public static Dictionary<string, string> GetValues()
        {
            return _areaImgsDict;
        }
    }
}
