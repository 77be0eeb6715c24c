/*
 * Turns a branch DTO into a domain branch whose creator node, parent container and course are
 * loaded from repositories only on first access. The constructor checks its dependencies, keeps
 * the ids needed later, wraps one loader per relation in Lazy<T>, and then calls the virtual
 * MapProperties, which subclasses extend to copy more DTO fields. The category is not deferred: it
 * is fetched during mapping. Setting Parent or Material replaces the matching Lazy with one that
 * returns the given object, so no repository call is made for it.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    using System;
    using Dto;
    using Entities;
    using global::Calvanex.Domain.Common;
    using global::Calvanex.Domain.Common.Nodes;

    internal abstract class LazyCreatedByUserMaterialBranchBase<TDto> : CreatedByUserMaterialBranchWithCategory where TDto : UserMaterialBranchInsertDtoWithCategoryId
    {
        private Lazy<Node> _creatorNode;
        private Lazy<ContainerBranch> _parent;
        private Lazy<Course> _material;

        private IRepository<Node, Guid> _nodeRepository;
        private IRepository<ContainerBranch, int> _containerBranchRepository;
        private ICourseRepository _courseRepository;
        private readonly IDirectoryRepository<UserMaterialCategory, int> _materialCategoryRepository;
        private int _parentId;
        private Guid _nodeId;

        protected LazyCreatedByUserMaterialBranchBase(IRepository<Node, Guid> nodeRepository,
            IRepository<ContainerBranch, int> containerBranchRepository,
            ICourseRepository courseRepository,
            TDto dto, IDirectoryRepository<UserMaterialCategory, int> materialCategoryRepository)
        {
            if (nodeRepository == null)
                throw new ArgumentNullException("nodeRepository");
            if (containerBranchRepository == null)
                throw new ArgumentNullException("containerBranchRepository");
            if (courseRepository == null)
                throw new ArgumentNullException("courseRepository");
            if (dto == null)
                throw new ArgumentNullException("dto");
            if (materialCategoryRepository == null)
                throw new ArgumentNullException("materialCategoryRepository");



            _nodeRepository = nodeRepository;
            _containerBranchRepository = containerBranchRepository;
            _courseRepository = courseRepository;
            _materialCategoryRepository = materialCategoryRepository;
            // Only the ids are kept from the DTO; the loaders below read them when first asked.
            _parentId = dto.ParentId;
            _nodeId = dto.CreatorNodeId;
            // Lazy<T> runs each loader at most once and caches its result, so repeated reads of
            // CreatorNode, Parent or Material reach the repository only once.
            _creatorNode = new Lazy<Node>(GetNode);
            _parent = new Lazy<ContainerBranch>(GetParent);
            _material = new Lazy<Course>(GetCourse);



            // Called last so every field it may use is already set; overrides run here before a
            // subclass constructor body does, so they may rely only on the DTO and base state.
            MapProperties( dto);
        }

        protected virtual void MapProperties(TDto dto)
        {
            CatalogueType = dto.CatalogueType;
            Origin = CourseSource.CreatedByUser;

            Id = dto.Id;
            UniqueId = dto.UniqueId;
            Name = dto.Name;
            Order = dto.Order;

            Code = dto.Code;
            IsSharedGlobally = dto.IsSharedGlobally;
            QuestionsInTicket = dto.QuestionsInTicket;
            AllowedMistakesCount = dto.AllowedMistakesCount;
            TicketsAmount = dto.TicketsAmount;
            GeneratedVersionsCount = dto.GeneratedVersionsCount;
            IsSharedGlobally = dto.IsSharedGlobally;

            // Fetched eagerly, unlike the other relations, so constructing the branch makes one
            // repository call whenever the DTO has a category id.
            base.Category = GetCategory(dto.UserMaterialBranchCategoryId);
            LastUpdate = dto.LastUpdate;
        }

        private Node GetNode()
        {
            return _nodeRepository.GetById(_nodeId);
        }

        private Course GetCourse()
        {
            // Looks the course up by this branch's UniqueId, which MapProperties has set from the
            // DTO before any access can run this loader.
            return _courseRepository.GetByUniqueId(UniqueId);
        }

        private ContainerBranch GetParent()
        {
            return _containerBranchRepository.GetById(_parentId);
        }

        public override Node CreatorNode
        {
            get
            {
                return _creatorNode.Value;
            }
        }

        public override BranchBase Parent
        {
            get { return _parent.Value; }
            protected set
            {
                // Only a ContainerBranch is accepted; any other BranchBase, or null, throws
                // ArgumentException.
                var containerBranch = value as ContainerBranch;
                if (containerBranch == null)
                    throw new ArgumentException("Only ContainerBranch is allowed as a Parent");
                // The new Lazy returns the given object and drops the repository loader.
                _parent = new Lazy<ContainerBranch>(() => containerBranch);
            }
        }

        public override MaterialBase Material
        {
            get { return _material.Value; }
            protected set
            {
                // Same rule as Parent: only a Course passes, anything else or null throws.
                var course = value as Course;
                if (course == null)
                    throw new ArgumentException("Only Course is allowed as Material");
                _material = new Lazy<Course>(() => course);
            }
        }

        private UserMaterialCategory GetCategory(int? categoryId)
        {
            // Without an id, a placeholder category with an empty name is returned instead of
            // null.
            if (categoryId == null)
                return new UserMaterialCategory { Name = string.Empty };
            return _materialCategoryRepository.GetById(categoryId.Value);
        }
    }
}
