/*
 * Reads a GeneratorDocument from one zip archive entry, asynchronously and with cancellation.
 */
using Calvanex.Package.Contracts.Courses.Tickets;
using System.IO.Compression;
using System.Threading;
using System.Threading.Tasks;

namespace Calvanex.Package;

public interface IGeneratorDocumentParser
{
    Task<GeneratorDocument> ParseAsync(ZipArchiveEntry entry, CancellationToken cancellationToken);
}
