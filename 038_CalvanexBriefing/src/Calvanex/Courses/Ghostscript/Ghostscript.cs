using System;
using System.Diagnostics;
using System.Globalization;

namespace Calvanex.Courses.Ghostscript
{
    /// <summary>
    /// Renders PDF pages to images through the Ghostscript command line (gs, package ghostscript),
    /// in place of the native Ghostscript library the code called.
    /// </summary>
    public static class Ghostscript
    {
        /// <summary>
        /// Writes pages firstPage..lastPage of inputPath as PNG images of width x height pixels;
        /// outputPath holds %d for the page number.
        /// </summary>
        public static void GeneratePageThumbs(string inputPath, string outputPath, int firstPage, int lastPage, int width, int height)
        {
            var arguments = string.Format(CultureInfo.InvariantCulture,
                "-q -dSAFER -dBATCH -dNOPAUSE -sDEVICE=png16m -dFirstPage={0} -dLastPage={1} -g{2}x{3} -dPDFFitPage \"-sOutputFile={4}\" \"{5}\"",
                firstPage, lastPage, width, height, outputPath, inputPath);
            var startInfo = new ProcessStartInfo("gs", arguments) { UseShellExecute = false, RedirectStandardError = true, CreateNoWindow = true };
            using (var process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException("Ghostscript failed: " + error);
            }
        }
    }
}
