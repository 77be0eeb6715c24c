using System;
using System.IO;
using System.Linq;
using Calvanex.Courses.Package;

namespace Calvanex.Courses
{
    /// <summary>
    /// Paths inside a course package (rooted, forward slashes) and the temporary folders the
    /// package writers unpack training sources and SCORM modules into.
    /// </summary>
    public static class PackagePaths
    {
        /// <summary>
        /// Joins the parts under the package root: ("itrainings", "T1.2") gives "/itrainings/T1.2";
        /// slashes around a part are dropped, so "/scorms/x" joins as "scorms/x".
        /// </summary>
        public static string CombinePartitionPaths(params object[] parts)
        {
            return PackagePath.Root + string.Join("/", parts
                .Select(p => Convert.ToString(p).Trim('/'))
                .Where(p => p.Length != 0));
        }

        /// <summary>
        /// A new empty folder under the system temp folder for a SCORM module being unpacked.
        /// </summary>
        public static string GetScormUnarchiveFolderPath()
        {
            return CreateTempFolder("scorm");
        }

        /// <summary>
        /// A new empty folder under the system temp folder for a training copied out of a package.
        /// </summary>
        public static string GetUserTrainingUnarchiveFolderPath()
        {
            return CreateTempFolder("training");
        }

        private static string CreateTempFolder(string prefix)
        {
            var path = Path.Combine(Path.GetTempPath(), prefix + "_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
