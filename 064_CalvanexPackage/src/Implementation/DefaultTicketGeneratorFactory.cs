using System.IO.Compression;

namespace Calvanex.Package.Implementation;

/// <summary>
/// Makes the tickets generator of a course from its generator document; a course without one
/// gets none (null).
/// </summary>
public class DefaultTicketGeneratorFactory : ITicketGeneratorFactory
{
    private readonly IGeneratorDocumentParser _generatorDocumentParser;

    public DefaultTicketGeneratorFactory(IGeneratorDocumentParser generatorDocumentParser)
    {
        _generatorDocumentParser = generatorDocumentParser;
    }

    public async Task<ITicketsGenerator> MakeAsync(ZipArchiveEntry bgeneratorEntry, CancellationToken cancellationToken)
    {
        if (bgeneratorEntry == null)
            return null;

        var document = await _generatorDocumentParser.ParseAsync(bgeneratorEntry, cancellationToken).ConfigureAwait(false);
        return new DefaultTicketsGenerator(document);
    }
}
