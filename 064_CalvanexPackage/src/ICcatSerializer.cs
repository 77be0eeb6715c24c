/*
 * Saves a catalogue to a file path and loads one back, both asynchronously and with cancellation.
 */
using Calvanex.Package.Contracts.Ccat;
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Package;

public interface ICcatSerializer
{
    Task SerializeAsync(SccCatalogueDto ccat, string ccatPath, CancellationToken cancellationToken);

    Task<SccCatalogueDto> DeserializeAsync(string ccatPath, CancellationToken cancellationToken);
}
