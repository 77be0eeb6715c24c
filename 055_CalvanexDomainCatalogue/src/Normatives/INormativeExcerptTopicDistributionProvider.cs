/*
 * Declares a lookup that maps NormativeExcerptTopic keys to double values for one branch, given by
 * its int id.
 */
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface INormativeExcerptTopicDistributionProvider
    {
        IDictionary<NormativeExcerptTopic, double> GetTopicsDistribution(int branchId);
    }
}
