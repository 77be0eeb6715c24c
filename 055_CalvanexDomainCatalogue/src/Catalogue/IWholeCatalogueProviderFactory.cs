/*
 * Creates a whole-catalogue provider bound to one locking policy and one node id.
 */
using System;

namespace Calvanex.Domain.Catalogue.Catalogue
{
    public interface IWholeCatalogueProviderFactory
    {
        IWholeCatalogueProvider Create(
            CatalogueLockingPolicy lockingPolicy,
            Guid nodeId
            );
    }
}
