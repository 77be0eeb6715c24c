/*
 * Factory contract for training package readers, with the same signature as the course reader
 * factory.
 */
using Calvanex.Package;

namespace Calvanex.Sub.Domain;

public interface ITrainingPackageReaderFactory
{
    ICoursePackageReader Make(string fileName, byte[] clientId, CancellationToken cancellationToken);
}
