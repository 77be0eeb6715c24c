/*
 * A concrete material branch whose parent must be non-null, which the constructor checks. The
 * material is not checked, and both values are fixed at construction.
 */
using System;

namespace Calvanex.Domain.Catalogue.Entities.Simple
{
    public class SimpleMaterialBranch : MaterialBranch
    {
        public SimpleMaterialBranch(MaterialBase material, BranchBase parent)
        {
            if (parent == null) throw new ArgumentNullException("parent");
            Material = material;
            Parent = parent;
        }

        public override MaterialBase Material { get; protected set; }

        public override BranchBase Parent { get; protected set; }
    }
}
