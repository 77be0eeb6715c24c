/*
 * Static helpers that separate version numbers from training and course codes. Training codes
 * carry the version after the last dot. Course codes are cut at the first dot, and underscore
 * codes without a dot are trimmed by a regex. The parsing helpers catch every exception and return
 * 0.
 */
using System;
using System.Text.RegularExpressions;
using log4net;

namespace Calvanex.Domain.Catalogue.OrmLite.Content
{
    public static class MaterialVersionService
    {
        /// <summary>
        /// Matches a leading run of Latin or Cyrillic letters, underscores or whitespace followed
        /// by three digits, dropping whatever follows; e.g. "ab_cd123_x" matches "ab_cd123".
        /// </summary>
        public static readonly Regex ScormCodeRegex = new Regex(@"^[a-zA-ZА-Яа-я_\s]+\d{3}", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public static int GetTrainingVersionOrDefault(string trainingCode)
        {
            try
            {
                var idx = trainingCode.LastIndexOf('.');
                // "TR.5" gives 5; with no dot idx is -1, so the whole string is parsed, and null
                // or non-numeric input ends in 0.
                return int.Parse(trainingCode.Substring(idx + 1));
            }
            catch
            {
                return 0;
            }
            
        }

        public static string GetTrainingWithoutVersion(string trainingCode)
        {
            var idx = trainingCode.LastIndexOf('.');
            // "TR.1.2" gives "TR.1"; no dot, or a dot only at position 0, returns the code
            // unchanged.
            if (idx <= 0) return trainingCode;
            return trainingCode.Substring(0, idx);
        }

        /// <summary>
        /// Получить версию курса по CodeWithVersion и Code
        /// </summary>
        /// <param name="codeWithVersion"></param>
        /// <param name="code"></param>
        /// <returns>версия</returns>
        public static int GetCourseVersionOrDefault(string codeWithVersion, string code)
        {
            try
            {
                // Removes every occurrence of code, not only a prefix, then parses the rest; e.g.
                // ("AB12", "AB") gives 12, and unparsable text gives 0.
                return int.Parse(codeWithVersion.Replace(code, string.Empty));
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Получить код курса вычитая номер версии
        /// </summary>
        public static string FetchCourseCodeWithoutVersion(string courseCode)
        {
            if (string.IsNullOrEmpty(courseCode))
                return string.Empty;

            // Unlike GetTrainingWithoutVersion this cuts at the first dot: "AB.1.2" gives "AB".
            if (courseCode.Contains("."))
            {
                var idx = courseCode.IndexOf(".", StringComparison.Ordinal);
                if (idx <= 0) return courseCode;
                return courseCode.Substring(0, idx);
            }

            if (courseCode.Contains("_") && !courseCode.Contains("."))
            {
                // A code that does not match the regex is returned unchanged.
                var tmpMatch = ScormCodeRegex.Match(courseCode);
                if (!tmpMatch.Success)
                    return courseCode;
                return tmpMatch.Value;
            }

            // Codes with neither a dot nor an underscore are returned as is.
            return courseCode;
        }
    }
}
