/*
 * Parsed ticket generator settings: the ticket count and size, an error count, the course name,
 * the zip entry it came from and a list of topics. Each topic has a number, a percent and tags.
 * The constructor starts with no topics and selects PercentageRatio distribution.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Compression;
using JetBrains.Annotations;

namespace Calvanex.Package.Contracts.Courses.Tickets;

[PublicAPI]
public class GeneratorDocument
{
    public GeneratorDocument()
    {
        Topics = new List<Topic>();
        TopicDistributionType = TopicDistributionType.PercentageRatio;
    }

    public int TicketsAmount { get; set; }
    public int TicketSize { get; set; }
    public int ErrorCount { get; set; }
    public string CourseName { get; set; }
    public ZipArchiveEntry ZipArchiveEntry { get; set; }

    public IList<Topic> Topics { get; set; }
    public TopicDistributionType TopicDistributionType { get; set; }

    public class Topic
    {
        public Topic()
        {
            Tags = new Collection<string>();
        }

        public int Number { get; set; }
        public int Percent { get; set; }
        public ICollection<string> Tags { get; set; }
    }
}
