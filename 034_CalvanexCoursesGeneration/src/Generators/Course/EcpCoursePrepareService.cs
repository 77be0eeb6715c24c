/*
 * A course service variant that writes packages into a plain folder and does not support reading
 * them; it passes null for both base constructor arguments.
 */
using System;
using System.IO;
using Calvanex.Courses.Package;

namespace Calvanex.Courses.Generation.Generators.Course
{
    public class EcpCoursePrepareService : EcpCourseService
    {
        public EcpCoursePrepareService() : base(null, null)
        {
        }

        protected override ICoursePackageWriter CreateWriter(String fileName, Boolean encrypted, Boolean createNew)
        {
            // With createNew, an existing folder is wiped and recreated so no files from an
            // earlier run remain; a missing folder is left for the writer.
            if (createNew && Directory.Exists(fileName))
            {
                Directory.Delete(fileName, true);
                Directory.CreateDirectory(fileName);
            }

            return new EcpCourseFolderWriter(fileName);
        }

        protected override ICoursePackageReader CreateReaderWithNoEncryptionCryptoService(String fileName)
        {
            // Reading is not supported by this variant.
            throw new NotSupportedException();
        }
    }
}
