/*
 * Immutable description of one prepared course copy: its source folder, destination file and
 * whether its packages are included, as set by PreparedCatalogueParser.
 */
namespace Calvanex.Courses.Xml
{
    public class PreparedCourseSaveProvider
    {
        public PreparedCourseSaveProvider(string sourceDir, string destFile, bool includeScorms)
        {
            IncludeScorms = includeScorms;
            SourceDirectory = sourceDir;
            DestinationFile = destFile;
        }

        public bool IncludeScorms { get; private set; }

        public string SourceDirectory { get; private set; }

        public string DestinationFile { get; private set; }
    }
}
