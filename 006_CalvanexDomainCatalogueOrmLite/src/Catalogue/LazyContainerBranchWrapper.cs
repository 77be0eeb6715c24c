/*
 * Presents an existing ContainerBranch through a wrapper whose scalar properties read and write
 * straight through to that branch. SubNodes is produced by GetSubNodes on first access and reused
 * after that. Parent can be read but never reassigned.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue

{
    using Calvanex.Domain.Catalogue.Entities;
    using JALNOTIX.Core;
    using ServiceStack.OrmLite;
    using System;
    using System.Collections.Generic;

    internal partial class LazyContainerBranchWrapper :
        ContainerBranch
    {
        #region Construction

        /// <summary>
        /// Both arguments are required and are checked before any field is set. A null throws
        /// ArgumentNullException naming the argument.
        /// </summary>
        public LazyContainerBranchWrapper(IDbConnectionFactory connectionFactory, ContainerBranch realBranch)
        {
            if (connectionFactory == null)
            {
                throw new ArgumentNullException("connectionFactory");
            }
            if (realBranch == null)
            {
                throw new ArgumentNullException("realBranch");
            }
            // A Lazy<T> built from a delegate is thread-safe and runs once by default, so
            // GetSubNodes runs at most once even with concurrent readers. Any exception it throws
            // is cached and rethrown on later reads.
            _subNodes = new Lazy<IList<BranchBase>>(GetSubNodes);
            _realBranch = realBranch;
        }

        #endregion Construction

        #region Models

        #region Overrides of BranchBase

        public override MaterialType CatalogueType
        {
            get
            {
                return _realBranch.CatalogueType;
            }
            set
            {
                _realBranch.CatalogueType = value;
            }
        }

        public override string Name
        {
            get
            {
                return _realBranch.Name;
            }
            set
            {
                _realBranch.Name = value;
            }
        }

        public override int Order
        {
            get
            {
                return _realBranch.Order;
            }
            set
            {
                _realBranch.Order = value;
            }
        }

        public override CourseSource Origin
        {
            get
            {
                return _realBranch.Origin;
            }
            set
            {
                _realBranch.Origin = value;
            }
        }

        public override BranchBase Parent
        {
            get
            {
                return _realBranch.Parent;
            }
            protected set
            {
                // The parent always comes from the wrapped branch, so setting it is refused
                // outright.
                throw new InvalidOperationException("Can't change Parent");
            }
        }

        public override Guid UniqueId
        {
            get
            {
                return _realBranch.UniqueId;
            }
            set
            {
                _realBranch.UniqueId = value;
            }
        }

        public override IList<BranchBase> SubNodes
        {
            get { return _subNodes.Value; }
            protected set
            {
                // Replacing the Lazy means the assigned list is returned as is and GetSubNodes is
                // never called for it. This holds even after the old value was read.
                _subNodes = new Lazy<IList<BranchBase>>(() => value);
            }
        }

        #endregion Overrides of BranchBase

        #endregion Models

        #region Fields

        #region Implementation of fields

        private Lazy<IList<BranchBase>> _subNodes;
        private ContainerBranch _realBranch;

        #endregion Implementation of fields

        #endregion Fields
    }
}
