/*
 * Factory contract that creates a course package writer for a file, keyed by client id bytes.
 */
using Calvanex.Package;

namespace Calvanex.Sub.Domain;

public interface ICoursePackageWriterFactory
{
    ICoursePackageWriter Make(string fileName, byte[] clientId, CancellationToken cancellationToken);
}
