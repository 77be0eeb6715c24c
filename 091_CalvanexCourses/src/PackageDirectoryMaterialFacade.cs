using System;
using Calvanex.Courses.Package;

namespace Calvanex.Courses
{
    /// <summary>
    /// The files of one folder of a loaded package, served by path (a training inside a course).
    /// </summary>
    public class PackageDirectoryMaterialFacade : IMaterialFacade
    {
        private readonly PackageDirectory _directory;

        public PackageDirectoryMaterialFacade(PackageDirectory directory, DateTime lastModified)
        {
            _directory = directory;
            LastModified = lastModified;
        }

        public DateTime LastModified { get; private set; }

        public PackageFile GetInternalFile(string path)
        {
            return _directory.GetFile(path);
        }
    }
}
