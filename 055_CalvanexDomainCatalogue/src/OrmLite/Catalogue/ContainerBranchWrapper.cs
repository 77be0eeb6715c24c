/*
 * Wraps a real ContainerBranch so its children can be reordered without touching the original.
 * SubNodes returns a private list copied at construction. Every other property reads and writes
 * straight through to the wrapped branch.
 */
using System;
using System.Collections.Generic;
using Calvanex.Domain.Catalogue.Entities;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue
{
    /// <summary>
    /// small trick to apply ordering for SubBranches of particular Container
    /// </summary>
    internal class ContainerBranchWrapper : ContainerBranch
    {
        /// <summary>
        /// modified list of SubBranches of _realBranch
        /// </summary>
        private IList<BranchBase> _subNodes;

        /// <summary>
        /// wrapped branch
        /// </summary>
        private ContainerBranch _realBranch;

        /// <summary>
        /// wrap real branch of catalogue
        /// </summary>
        /// <param name="realBranch">branch to wrap</param>
        /// <exception cref="ArgumentNullException"><strong>realBranch </strong> is null</exception>
        public ContainerBranchWrapper(ContainerBranch realBranch)
        {
            if (realBranch == null)
                throw new ArgumentNullException("realBranch");

            // copy everything
            _subNodes = new List<BranchBase>(realBranch.SubNodes);
            // The copied list is a new list that holds the same child objects. Reordering it
            // affects only the wrapper, and later changes to the real branch's SubNodes are not
            // seen here.
            _realBranch = realBranch;
        }
        public override MaterialType CatalogueType
        {
            get { return _realBranch.CatalogueType; }
            // Setters write to the wrapped branch, so renaming or reordering the wrapper itself
            // changes the real branch too.
            set { _realBranch.CatalogueType = value; }
        }

        public override string Name
        {
            get { return _realBranch.Name; }
            set { _realBranch.Name = value; }
        }

        public override int Order
        {
            get { return _realBranch.Order; }
            set { _realBranch.Order = value; }
        }

        public override CourseSource Origin
        {
            get { return _realBranch.Origin; }
            set { _realBranch.Origin = value; }
        }

        public override BranchBase Parent
        {
            get { return _realBranch.Parent; }
            // Parent is read from the wrapped branch, and any attempt to set it throws
            // InvalidOperationException.
            protected set { throw new InvalidOperationException("Can't change parent of ContainerBranch"); }
        }

        public override Guid UniqueId
        {
            get { return _realBranch.UniqueId; }
            set { _realBranch.UniqueId = value; }
        }

        public override IList<BranchBase> SubNodes
        {
            get { return _subNodes; }
            // The protected setter swaps the copied list for another one, still leaving the real
            // branch's list alone.
            protected set { _subNodes = value; }
        }

    }
}
