/*
 * Turns the configured Calvanex.edi path into an absolute path, resolving a relative value against
 * the process's current directory.
 */
using System.IO;
using Calvanex.Exam.Domain;
using Calvanex.Package;

namespace Calvanex.Exam
{
    public class CalvanexEdiPathProvider: ICalvanexEdiPathProvider
    {
        private readonly IExamConfiguration _configuration;

        public CalvanexEdiPathProvider(IExamConfiguration configuration)
        {
            _configuration = configuration;
        }

        public string Get()
        {
            return Path.GetFullPath(_configuration.CalvanexEdiPath);
        }
    }
}
