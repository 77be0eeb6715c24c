using System;
using System.Linq;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    /// <summary>
    /// extension methods for IBriefingsCatalogueProvider
    /// </summary>
    public static class BriefingsCatalogueProviderExtensions
    {
        /// <summary>
        /// Holds every declared value, including composites. Except removes only exact values:
        /// excluding Commercial (1) still leaves Any (31), which contains Commercial.
        /// </summary>
        private static readonly CourseSource[] _defaultInclude = Enum.GetValues(typeof(CourseSource)).Cast<CourseSource>().ToArray();
        private static readonly CourseSource[] _defaultExclude = new CourseSource[] { };

        /// <summary>
        /// receives requested sub-catalogue in the Calvanex form
        /// </summary>
        /// <param name="repo">represented repo</param>
        /// <param name="include">catalogue sources to include (<c>(include ?? _defaultInclude).Except(exclude ?? _defaultExcluded)</c> are included), by default includes all items, that is available ever</param>
        /// <param name="exclude">catalogue sources to exclude (<c>(include ?? _defaultInclude).Except(exclude ?? _defaultExcluded)</c> are included), by default excludes nothing</param>
        public static object GetBriefingsCatalogue(this IBriefingsCatalogueProvider repo, CourseSource[] include = null, CourseSource[] exclude = null)
        {
            include = include ?? _defaultInclude;
            exclude = exclude ?? _defaultExclude;
            var source = include.Except(exclude).ToArray();

            return repo.GetBriefingsCatalogue(source);
        }
    }
}
