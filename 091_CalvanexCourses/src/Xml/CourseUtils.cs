/*
 * Holds the catalogue namespace shared by the readers, and splits a course number into code and
 * version.
 */
using System;

namespace Calvanex.Courses.Xml
{
    internal static class CourseUtils
    {
        public const string My = "http://schemas.microsoft.com/office/infopath/2003/myXSD/2008-04-01T08:46:06";

        public static bool ParseCourseInfo(string value, bool versioning, out string code, out int version)
        {
            string separator;
            return ParseCourseInfo(value, versioning, out separator, out code, out version);
        }

        /// <summary>
        /// With versioning off the whole value is the code and the version is 1. Otherwise the
        /// later of the last '.' or '-' splits it when the suffix is an integer: "OT-101.2" gives
        /// code "OT-101", separator "." and version 2, while "ABC" returns false with code "ABC"
        /// and version 1.
        /// </summary>
        public static bool ParseCourseInfo(string value, bool versioning, out string separator, out string code, out int version)
        {
            separator = null;
            code = value;
            version = 1; //версии отсчитываем с первой

            if (!versioning)
                return true;

            var index = Math.Max(value.LastIndexOf("."), value.LastIndexOf("-"));
            if (index == -1)
                return false;

            int parsed;
            if (!int.TryParse(value.Substring(index + 1), out parsed))
                return false;

            separator = value[index].ToString();
            code = value.Substring(0, index);
            version = parsed;

            return true;
        }
    }
}
