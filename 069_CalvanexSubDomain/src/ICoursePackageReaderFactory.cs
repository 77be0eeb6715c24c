/*
 * Factory contract that opens a course package reader for a file, keyed by client id bytes.
 */
using Calvanex.Package;

namespace Calvanex.Sub.Domain;

public interface ICoursePackageReaderFactory
{
    ICoursePackageReader Make(string fileName, byte[] clientId, CancellationToken cancellationToken);
}
