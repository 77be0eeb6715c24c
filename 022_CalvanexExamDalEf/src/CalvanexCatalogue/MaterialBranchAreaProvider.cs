/*
 * Holds a process-wide cache from material branch id to area name and icon class, plus a fixed
 * table from area name to icon class. InitAsync loads the cache from the branchareas table using
 * its own context. GetAreaInfo and GetImageClassByAreaName answer from memory without touching the
 * database, falling back to the area "-" and the universal icon class. Until InitAsync completes,
 * GetAreaInfo returns the default for every id.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Calvanex.Exam.Dal.Ef.CalvanexCatalogue
{
    public static class MaterialBranchAreaProvider
    {
        /// <summary>
        /// This works even though it is declared before _defaultImgClass, because that field is a
        /// const whose value is fixed at compile time.
        /// </summary>
        private static readonly ValueTuple<string, string> _defaultArea = new("-", _defaultImgClass);
        /// <summary>
        /// Volatile and replaced whole by InitAsync, so readers see either the old or the new
        /// complete dictionary, never one that is still being filled.
        /// </summary>
        private static volatile IDictionary<Guid, ValueTuple<string, string>> _branchDictionary = new Dictionary<Guid, ValueTuple<string, string>>();
        /// <summary>
        /// Keys match case-insensitively, and several area names share one icon class.
        /// </summary>
        private static readonly IDictionary<string, string> _areaImgsDict = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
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
            { "Дополнительное профессиональное образование в области пожарной безопасности", "branch-additional-education-img" },
            { "Дополнительное профессиональное образование в области экологической безопасности", "branch-additional-education-img" },
            { "Безопасность дорожного движения", "branch-transport-safety-img" },
            { "Гражданская оборона и защита от чрезвычайных ситуаций (ГО и ЧС)", "branch-civil-defense-img" },
            { "Антитеррористическая безопасность", "branch-Anti-terrorism-security-img" },
            { "default-icon-for-personal-courses", "branch-test-assignments-img" }
        };

        private const string _defaultImgClass = "branch-universal-img";
        private const string _sql =
@"SELECT uniqueid, area_name FROM ""CalvanexCatalogue"".branchareas";

        public static async Task InitAsync(DbContextOptions<CalvanexCatalogueDbContext> dbOptions)
        {
            await using var context = new CalvanexCatalogueDbContext(dbOptions);
            var connection = context.Database.GetDbConnection();
            await connection.OpenAsync().ConfigureAwait(false);
            await using var command = connection.CreateCommand();
            command.CommandText = _sql;
            await using var reader = await command.ExecuteReaderAsync().ConfigureAwait(false);
            // Starts from a copy of the current cache, so entries from earlier loads stay; the
            // copy is filled instead of the live dictionary.
            var branchDictionary = new Dictionary<Guid, ValueTuple<string, string>>(_branchDictionary);
            while (await reader.ReadAsync().ConfigureAwait(false) && reader.HasRows)
            {
                var uniqueId = reader.GetGuid(0);
                var materialBranchArea = reader.GetString(1);
                // An area name missing from the table gets the universal icon class.
                if (!_areaImgsDict.TryGetValue(materialBranchArea, out var imgClass))
                {
                    imgClass = _defaultImgClass;
                }
                // If an id appears more than once, only its first row is kept, and ids already
                // cached are not overwritten.
                if (!branchDictionary.ContainsKey(uniqueId))
                {
                    branchDictionary.Add(uniqueId, (materialBranchArea, imgClass));
                }
            }
            // The volatile field relies on the finished copy being published in one reference
            // assignment.
            _branchDictionary = branchDictionary;
        }

        /// <summary>
        /// Возвращает имя области и имя класса, соответствующего иконке области дисциплины
        /// </summary>
        public static ValueTuple<string, string> GetAreaInfo(Guid materialId)
        {
            return _branchDictionary.TryGetValue(materialId, out var materialAreaInfo) ? materialAreaInfo : _defaultArea;
        }

        /// <summary>
        /// Возвращает имя класса, соответствующего иконке области дисциплины
        /// </summary>
        public static string GetImageClassByAreaName(string areaName)
        {
            // A null name is looked up as an empty string, which no listed area has, so it gets
            // the universal class.
            return _areaImgsDict.TryGetValue(areaName ?? string.Empty, out var imgClass) ? imgClass : _defaultImgClass;
        }
    }
}
