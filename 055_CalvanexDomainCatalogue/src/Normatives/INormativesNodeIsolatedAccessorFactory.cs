/*
 * Factory that makes a NormativesNodeIsolatedAccessor from a node Guid, a node name and a local
 * node distribution label.
 */
using System;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.Normatives
{
    public interface INormativesNodeIsolatedAccessorFactory
    {
        NormativesNodeIsolatedAccessor Create(Guid nodeId, string nodeName, string localNodeDistributionLabel);
    }
}
