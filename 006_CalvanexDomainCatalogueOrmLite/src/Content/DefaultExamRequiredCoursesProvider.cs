/*
 * Reads a semicolon-separated list of course codes from application settings. It returns the codes
 * stripped of version suffixes and deduplicated.
 */
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Properties;

namespace Calvanex.Domain.Catalogue.OrmLite.Content
{
    public class DefaultExamRequiredCoursesProvider : IExamRequiredCoursesProvider
    {
        public ICollection<string> FetchCodesWithoutVersion()
        {
            var codesStr = Settings.Default.ExamRequiredCoursesCodes;
            // A blank or whitespace-only setting yields an empty list rather than null.
            if (string.IsNullOrWhiteSpace(codesStr)) return new List<string>();
            // Empty segments from doubled or trailing semicolons are dropped; e.g. "AB.1;AB.2;"
            // gives just "AB".
            return codesStr.Split(';').Where(s => !string.IsNullOrEmpty(s)).Select(MaterialVersionService.FetchCourseCodeWithoutVersion).Distinct().ToList();
        }
    }
}
