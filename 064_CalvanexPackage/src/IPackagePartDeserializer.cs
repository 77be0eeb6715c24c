/*
 * Turns one zip archive entry into an object of the requested type, asynchronously and with
 * cancellation.
 */
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;

namespace Calvanex.Package;

[UsedImplicitly]
public interface IPackagePartDeserializer
{
    Task<T> DeserializeAsync<T>(ZipArchiveEntry zipArchiveEntry, CancellationToken cancellationToken);
}
