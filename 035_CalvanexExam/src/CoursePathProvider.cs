/*
 * Resolves a course file name to an absolute path under the configured course directory and throws
 * if that file does not exist.
 */
using System.IO;
using Calvanex.Exam.Domain;
using Calvanex.Exam.Exeptions;

namespace Calvanex.Exam
{
    public class CoursePathProvider : ICoursePathProvider
    {
        private readonly IExamConfiguration _configuration;

        public CoursePathProvider(IExamConfiguration configuration)
        {
            _configuration = configuration;
        }

        public string Get(string filename)
        {
            var fullPath = Path.Combine(Path.GetFullPath(_configuration.CourseDirectoryPath), filename);
            // A missing file raises CourseDoesNotExistException with the file name rather than
            // returning a path that cannot be opened.
            if (!File.Exists(fullPath))
            {
                throw new CourseDoesNotExistException(filename);
            }

            return fullPath;
        }
    }
}
