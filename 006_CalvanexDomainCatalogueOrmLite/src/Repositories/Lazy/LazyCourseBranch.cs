/*
 * Adapts a stored Branch record to a MaterialBranch. Scalar properties read from and write to the
 * record directly, so they never touch a repository. The course is fetched by branch id on the
 * first read of Material. The parent container is fetched by ParentId on the first read of Parent.
 * Each result is cached in its lazy holder.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.OrmLite.Schema;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    public class LazyCourseBranch : MaterialBranch
    {
        /// <summary>
        /// Backing record for every scalar property. Writes go straight into it, so the record and
        /// this object never differ.
        /// </summary>
        private Branch _branch;
        private ICourseRepository _courseRepository;
        private IContainerBranchRepository _containerRepository;

        /// <summary>
        /// These two holders are replaced wholesale by the protected setters of Material and Parent
        /// below.
        /// </summary>
        private Lazy<MaterialBase> _course;
        private Lazy<BranchBase> _parent;

        public LazyCourseBranch(Branch branch, ICourseRepository courseRepository, IContainerBranchRepository containerRepository)
        {
            if (branch == null)
            {
                throw new ArgumentNullException("branch");
            }

            if (courseRepository == null)
            {
                throw new ArgumentNullException("courseRepository");
            }

            if (containerRepository == null)
            {
                throw new ArgumentNullException("containerRepository");
            }

            _branch = branch;
            _courseRepository = courseRepository;
            _containerRepository = containerRepository;

            _course = new Lazy<MaterialBase>(GetCourse);
            _parent = new Lazy<BranchBase>(GetParent);
        }

        public override string Area
        {
            get
            {
                return _branch.MaterialBranchArea;
            }
            set
            {
                _branch.MaterialBranchArea = value;
            }
        }

        public override MaterialType CatalogueType
        {
            get
            {
                return _branch.CatalogueType;
            }
            set
            {
                _branch.CatalogueType = value;
            }
        }

        public override string Code {
            get
            {
                return _branch.MaterialBranchCode;
            }
            set
            {
                _branch.MaterialBranchCode = value;
            }
        }

        public override int Id
        {
            get
            {
                return _branch.Id;
            }
            set
            {
                _branch.Id = value;
            }
        }

        public override string Name
        {
            get
            {
                return _branch.Name;
            }
            set
            {
                _branch.Name = value;
            }
        }

        public override int Order
        {
            get
            {
                return _branch.Order;
            }
            set
            {
                _branch.Order = value;
            }
        }

        public override CourseSource Origin
        {
            get
            {
                return _branch.Origin;
            }
            set
            {
                _branch.Origin = value;
            }
        }

        public override Guid UniqueId
        {
            get
            {
                return _branch.UniqueId;
            }
            set
            {
                _branch.UniqueId = value;
            }
        }

        /// <summary>
        /// Reads _branch.Id when first invoked, not at construction. If Id is changed before
        /// Material is first read, the course for the new id is loaded.
        /// </summary>
        private MaterialBase GetCourse()
        {
            return _courseRepository.GetByBranchId(_branch.Id);
        }

        private BranchBase GetParent()
        {
            // A branch without ParentId is a root. Parent then yields null, and the container
            // repository is never called.
            if (!_branch.ParentId.HasValue)
            {
                return null;
            }

            return _containerRepository.GetById(_branch.ParentId.Value);
        }

        public override MaterialBase Material
        {
            get
            {
                return _course.Value;
            }
            // Swaps in an already resolved holder. A pending load is discarded, so a later read of
            // Material returns the given value without calling the repository.
            protected set
            {
                _course = new Lazy<MaterialBase>(() => value);
            }
        }

        public override BranchBase Parent
        {
            get
            {
                return _parent.Value;
            }
            // Works the same as the Material setter. A null value is kept as a resolved null.
            protected set
            {
                _parent = new Lazy<BranchBase>(() => value);
            }
        }
    }
}
