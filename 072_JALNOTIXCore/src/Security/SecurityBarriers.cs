using System;
using System.IO;
using System.Security;

namespace JALNOTIX.Core.Security
{
    /// <summary>
    /// Checks on values that come from outside before they are stored or used as paths: each throws
    /// SecurityException when the value does not pass.
    /// </summary>
    public static class SecurityBarriers
    {
        /// <summary>
        /// Text that is stored and later shown in pages may hold no markup.
        /// </summary>
        public static void StoredXSSSecurityBarrier(string value)
        {
            if (!string.IsNullOrEmpty(value) && value.IndexOfAny(new[] { '<', '>' }) >= 0)
            {
                throw new SecurityException("Markup is not allowed in the value");
            }
        }

        /// <summary>
        /// A file name may name no scheme or drive ("file:", "http:", "c:") and no directory.
        /// </summary>
        public static void NotAllowedSchemasInFilenameSecurityBarrier(string fileName)
        {
            if (string.IsNullOrEmpty(fileName) || fileName.IndexOf(':') >= 0 || fileName != Path.GetFileName(fileName))
            {
                throw new SecurityException("Not allowed file name");
            }
        }

        /// <summary>
        /// The file must lie inside the given directory once both are made full paths.
        /// </summary>
        public static void AllowedFilePathsSecurityBarrier(string filePath, string allowedDirectory)
        {
            var directory = Path.GetFullPath(allowedDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(filePath).StartsWith(directory, StringComparison.Ordinal))
            {
                throw new SecurityException("Not allowed file path");
            }
        }
    }
}
