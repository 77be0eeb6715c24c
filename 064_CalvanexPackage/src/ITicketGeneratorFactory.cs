/*
 * Builds a tickets generator asynchronously from a zip archive entry, with cancellation.
 */
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Package;

public interface ITicketGeneratorFactory
{
    Task<ITicketsGenerator> MakeAsync(ZipArchiveEntry bgeneratorEntry, CancellationToken cancellationToken);
}
