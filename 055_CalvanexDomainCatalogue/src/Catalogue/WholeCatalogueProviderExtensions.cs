/*
 * Convenience overloads that turn optional include and exclude arrays of CourseSource into one
 * explicit source array. That array is then passed to the matching IWholeCatalogueProvider method.
 * A null include means every named value, and a null exclude means none.
 */
using System;
using System.Linq;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public static class WholeCatalogueProviderExtensions
    {
        /// <summary>
        /// Built with Enum.GetValues, so it lists every named value, including composites such as
        /// Personal (6), NonCommercial (30) and Any (31), not only single flags.
        /// </summary>
        private static readonly CourseSource[] _defaultInclude = Enum.GetValues(typeof(CourseSource)).Cast<CourseSource>().ToArray();
        private static readonly CourseSource[] _defaultExclude = new CourseSource[] { };

        public static object GetWholeCatalogue(this IWholeCatalogueProvider repo, MaterialType type, CourseSource[] include = null, CourseSource[] exclude = null, bool withQuestionnaire = true)
        {
            include = include ?? _defaultInclude;
            exclude = exclude ?? _defaultExclude;
            // Except compares whole enum values and also removes duplicates. With a null include
            // and an exclude of [Commercial], the result still contains Any (31), which includes
            // the Commercial bit. An empty result is passed on as an empty array.
            var source = include.Except(exclude).ToArray();

            return repo.GetWholeCatalogue(type, source, withQuestionnaire);
        }

        public static System.Collections.Generic.IEnumerable<CatalogueScrollItem> GetWholeMappedCatalogue(this IWholeCatalogueProvider repo, MaterialType type, CourseSource[] include = null, CourseSource[] exclude = null, bool withQuestionnaire = true)
        {
            include = include ?? _defaultInclude;
            exclude = exclude ?? _defaultExclude;
            var source = include.Except(exclude).ToArray();

            return repo.GetWholeMappedCatalogue(type, source, withQuestionnaire);
        }

        public static void GenerateWholeCatalogueJson(this IWholeCatalogueProvider repo, MaterialType type, CourseSource[] include = null, CourseSource[] exclude = null)
        {
            include = include ?? _defaultInclude;
            exclude = exclude ?? _defaultExclude;
            var source = include.Except(exclude).ToArray();
            repo.GenerateWholeCatalogueJson(type, source);
        }

    }
}
