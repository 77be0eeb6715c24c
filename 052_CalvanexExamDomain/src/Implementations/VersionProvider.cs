using System.Diagnostics;
using System.IO;
using Calvanex.Package;

namespace Calvanex.Exam.Domain.Implementations
{
    public class VersionProvider : IVersionProvider
    {
        private readonly ICalvanexEdiPathProvider _calvanexEdiPathProvider;

        public VersionProvider(ICalvanexEdiPathProvider calvanexEdiPathProvider)
        {
            _calvanexEdiPathProvider = calvanexEdiPathProvider;
        }

        public string Get()
        {
            // Reads the FileVersion of Calvanex.dll, which is looked for in the same directory as
            // the provider's path.
            return FileVersionInfo.GetVersionInfo(Path.Combine(Path.GetDirectoryName(_calvanexEdiPathProvider.Get()), "Calvanex.dll")).FileVersion;
        }
    }
}
