/*
 * A test generated from normatives: code, name, profession, excerpt and weights keyed by excerpt
 * topic, on top of the ticket options.
 */
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.NonPersisted;

namespace Calvanex.Domain.Catalogue.Entities
{
    public interface ITestFromNormatives : ITicketOptions
    {
        string Code { get; set; }
        string Name { get; set; }
        Profession Profession { get; }
        NormativeExcerpt Excerpt { get; }
        IDictionary<NormativeExcerptTopic, double> TopicsDistribution { get; }
    }
}
