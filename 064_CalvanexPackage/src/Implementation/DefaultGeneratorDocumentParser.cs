using System.IO.Compression;
using System.Xml.Linq;
using Calvanex.Package.Contracts.Courses.Tickets;

namespace Calvanex.Package.Implementation;

/// <summary>
/// Reads a ticket generator document (.bgen, XML): the "params" element gives the tickets amount
/// (biletcount), the ticket size (vprcount), the allowed errors (errcount), the course name (kurs)
/// and the distribution type; each "tema" element gives a topic number (nd), its share (persent)
/// and its tags. Missing or unreadable numbers give 0, an unknown distribution type its default.
/// </summary>
public class DefaultGeneratorDocumentParser : IGeneratorDocumentParser
{
    public async Task<GeneratorDocument> ParseAsync(ZipArchiveEntry entry, CancellationToken cancellationToken)
    {
        await using var stream = entry.Open();
        var doc = await XDocument.LoadAsync(stream, LoadOptions.None, cancellationToken).ConfigureAwait(false);

        var result = new GeneratorDocument { ZipArchiveEntry = entry };
        var p = doc.Root!.Element("params");
        if (p != null)
        {
            result.TicketsAmount = IntAttribute(p, "biletcount");
            result.TicketSize = IntAttribute(p, "vprcount");
            result.ErrorCount = IntAttribute(p, "errcount");
            result.CourseName = (string)p.Attribute("kurs");
            result.TopicDistributionType = Enum.TryParse<TopicDistributionType>((string)p.Attribute("distributiontype"), out var type)
                ? type
                : default;
        }

        result.Topics = doc.Root.Elements("tema").Select(t => new GeneratorDocument.Topic
        {
            Number = IntAttribute(t, "nd"),
            Percent = IntAttribute(t, "persent"),
            Tags = (t.Element("tags")?.Descendants("tag") ?? Enumerable.Empty<XElement>())
                .Where(e => !string.IsNullOrWhiteSpace(e.Value))
                .Select(e => e.Value.Trim())
                .ToList()
        }).ToList();

        return result;
    }

    private static int IntAttribute(XElement element, string name)
        => int.TryParse((string)element.Attribute(name), out var value) ? value : 0;
}
