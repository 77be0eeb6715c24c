namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    using System.Collections.Generic;
    using Calvanex.Domain.Catalogue.Entities;

    // The rest of LazyContainerBranchWrapper (missing from the checkout): the sub-node loader its
    // constructor sets up. The wrapper keeps only the wrapped branch, so its sub-branches are read
    // from there on first access.
    internal partial class LazyContainerBranchWrapper
    {
        private IList<BranchBase> GetSubNodes()
        {
            return _realBranch.SubNodes;
        }
    }
}
