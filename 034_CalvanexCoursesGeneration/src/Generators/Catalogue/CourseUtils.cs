/*
 * Splits a course number into its code and version. With versioning off, the whole value is the
 * code, the version is 1, and the call returns true.
 */
using System;

namespace Calvanex.Courses.Generation.Generators.Catalogue
{
	internal static class CourseUtils
	{
		public const string My = "http://schemas.microsoft.com/office/infopath/2003/myXSD/2008-04-01T08:46:06";

		public static bool ParseCourseInfo(string value, bool versioning, out string code, out int version)
		{
			string separator;
			return ParseCourseInfo(value, versioning, out separator, out code, out version);
		}

		public static bool ParseCourseInfo(string value, bool versioning, out string separator, out string code, out int version)
		{
			separator = null;
			code = value;
			version = 1;

			if (!versioning)
			{
				// Без версионности не важно, какой тип разделителя.
				return true;
			}

			// Uses the later of the last '.' and the last '-'. "MATH-3" gives code "MATH", version
			// 3 and separator "-". A non-numeric suffix returns false and leaves the code as the
			// full value and the version as 1. A null value throws here.
			int i = Math.Max(value.LastIndexOf("."), value.LastIndexOf("-"));

			if (i == -1)
			{
				if (value.IndexOf(' ') != -1)
				{
					return false;
				}

				// With no '.' or '-', the version is whatever follows the underscore and the next
				// three characters. "COURSE_0012" gives code "COURSE_001", version 2 and an empty
				// separator. A value with a space, or with no character after those three, returns
				// false.
				int j = value.LastIndexOf("_");

				if (j == -1 || value.Length - j - 4 < 1)
				{
					return false;
				}

				int v;

				if (!int.TryParse(value.Substring(j + 4), out v))
				{
					return false;
				}

				separator = String.Empty;
				version = v;
				code = value.Substring(0, j + 4);
			}
			else
			{
				int v;

				if (!int.TryParse(value.Substring(i + 1), out v))
				{
					return false;
				}

				separator = value[i].ToString();
				code = value.Substring(0, i);
				version = v;
			}

			return true;
		}
	}
}
