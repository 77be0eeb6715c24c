/*
 * Builds a user-generated course branch from its DTO, deferring the category, creator node, parent
 * container and course distribution until first read. The constructor validates its dependencies,
 * stores the ids and connection factory, creates one Lazy loader per relation and then maps the
 * plain DTO fields. Mapping also decides the branch status, which may touch the file system, and
 * wraps the course in a lazy wrapper when a ticket count is present. The distribution is read
 * straight from the database through OrmLite rather than from a repository.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using Common;
    using Common.Nodes;
    using Dto;
    using Entities;
    using Entities.Pseudo;
    using global::Calvanex.Core;
    using ServiceStack.OrmLite;

    internal class LazyGeneratedByUserMaterialBranch : GeneratedByUserMaterialBranch
    {
        private readonly Lazy<UserMaterialCategory> _category;

        private readonly Lazy<Node> _creatorNode;
        private Lazy<ContainerBranch> _parent;

        private readonly IRepository<UserMaterialCategory, int> _userMaterialCategoryRepository;
        private readonly IRepository<Node, Guid> _nodeRepository;
        private readonly IRepository<ContainerBranch, int> _containerBranchRepository;
        private readonly int _parentId;
        private readonly int _categoryId;
        private readonly Guid _nodeId;
        private Lazy<IDictionary<Guid, double>> _coursesDistribution;

        private readonly IDbConnectionFactory _connectionFactory;
        public LazyGeneratedByUserMaterialBranch(IRepository<Node, Guid> nodeRepository,
            IRepository<ContainerBranch, int> containerBranchRepository,
            IRepository<UserMaterialCategory, int> userMaterialCategoryRepository,
            ICourseRepository courseRepository,
            IDbConnectionFactory connectionFactory,
            GeneratedByUserMaterialBranchDto dto)
        {
            if (nodeRepository == null)
                throw new ArgumentNullException("nodeRepository");
            if (containerBranchRepository == null)
                throw new ArgumentNullException("containerBranchRepository");
            if (userMaterialCategoryRepository == null)
                throw new ArgumentNullException("userMaterialCategoryRepository");
            if (courseRepository == null)
                throw new ArgumentNullException("courseRepository");
            if (connectionFactory == null)
                throw new ArgumentNullException("connectionFactory");
            if (dto == null)
                throw new ArgumentNullException("dto");

            _nodeRepository = nodeRepository;
            _containerBranchRepository = containerBranchRepository;
            // A missing category id is stored as 0, which GetCategory treats as no category.
            _categoryId = dto.CategoryId ?? 0;

            _parentId = dto.ParentId;
            _nodeId = dto.CreatorNodeId;
            _creatorNode = new Lazy<Node>(GetNode);
            _parent = new Lazy<ContainerBranch>(GetParent);
            _connectionFactory = connectionFactory;
            _coursesDistribution = new Lazy<IDictionary<Guid, double>>(GetCoursesDistribution);
            _userMaterialCategoryRepository = userMaterialCategoryRepository;
            _category = new Lazy<UserMaterialCategory>(GetCategory);
            // Runs after every loader exists; the course repository is passed in rather than
            // stored because only the wrapper built during mapping uses it.
            MapProperties(courseRepository, dto);
        }

        protected virtual void MapProperties(ICourseRepository courseRepository, GeneratedByUserMaterialBranchDto dto)
        {
            // The catalogue type is fixed to Course here, not taken from the DTO.
            CatalogueType = MaterialType.Course;
            Origin = CourseSource.GeneratedByUser;

            Id = dto.Id;
            UniqueId = dto.UniqueId;
            Name = dto.Name;
            Order = dto.Order;

            Code = dto.Code;
            QuestionsInTicket = dto.QuestionsInTicket;

            AllowedMistakesCount = dto.AllowedMistakesCount;
            TicketsAmount = dto.TicketsAmount;
            GeneratedVersionsCount = dto.GeneratedVersionsCount;
            IsSharedGlobally = dto.IsSharedGlobally;
            TopicsDistributionType = dto.TopicsDistributionType;

            CreatedByUserMaterialBranchType = dto.CreatedByUserMaterialBranchType;

            this.TopicsDistribution = dto.TopicsDistribution;

            // Missing profile and tag ids become 0.
            this.ProfileId = dto.ProfileId ?? 0;
            this.TagId = dto.TagId ?? 0;
            SourceName = dto.SourceName;

            // Computed once at construction, so a file that appears or disappears later does not
            // change Status on this object.
            Status = GetStatus(dto);

            // Without a ticket count, Material is not assigned here.
            if (dto.CurrentTicketsCount != null)
                Material = new GeneratedUserCourseLazyWrapper(courseRepository, dto.CurrentTicketsCount.Value, UniqueId);
        }

        private UserMaterialCategory GetCategory()
        {
            // Returns null, not a placeholder, when no category id was given.
            if (_categoryId == 0)
                return null;
            return _userMaterialCategoryRepository.GetById(_categoryId);
        }

        private Node GetNode()
        {
            return _nodeRepository.GetById(_nodeId);
        }

        private ContainerBranch GetParent()
        {
            return _containerBranchRepository.GetById(_parentId);
        }

        private IDictionary<Guid, double> GetCoursesDistribution()
        {
            using (IDbConnection db = _connectionFactory.OpenDbConnection())
            {
                // ToDictionary runs inside the using block so all rows are read before the
                // connection closes; rows are matched on this branch's Id, and a repeated
                // MaterialId would make ToDictionary throw.
                return db.QueryEach<GetDistributionOfBranchDto>("GeneratedByUserMaterialBranchId = @branchId", new { branchId = Id })
                    .ToDictionary(k => k.MaterialId, k => k.Percent);
            }
        }

        private BranchStatus GetStatus(GeneratedByUserMaterialBranchDto dto)
        {
            // NotFound needs all three: a file name is set, the branch type is not
            // OneQuestionPerTopic, and no such file exists under the configured courses folder.
            // For example, FileName "a.xml" on another branch type with that file missing yields
            // NotFound whatever the stored status.
            if (!string.IsNullOrEmpty(dto.FileName) && dto.CreatedByUserMaterialBranchType != MaterialCourseType.OneQuestionPerTopic && !File.Exists(Path.Combine(CalvanexPaths.Default.Courses, dto.FileName)))
            {
                return BranchStatus.NotFound;
            }
            // Otherwise the stored numeric status is cast to BranchStatus unchanged.
            return (BranchStatus) dto.Status;
        }


        /// <summary>
        /// The first read runs GetCategory and caches its result, null included.
        /// </summary>
        public override UserMaterialCategory Category
        {
            get { return _category.Value; }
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
                var containerBranch = value as ContainerBranch;
                if (containerBranch == null)
                    throw new ArgumentException("Only ContainerBranch is allowed as a Parent");
                _parent = new Lazy<ContainerBranch>(() => containerBranch);
            }
        }

        public override IDictionary<Guid, double> CoursesDistribution
        {
            get { return _coursesDistribution.Value; }
            // Assigning a distribution replaces the loader, so the database is not queried
            // afterwards.
            protected set { _coursesDistribution = new Lazy<IDictionary<Guid, double>>(() => value); }
        }

        /// <summary>
        /// A plain auto-property, so it holds whatever MapProperties assigned and stays null when
        /// the DTO had no ticket count.
        /// </summary>
        public override MaterialBase Material { get; protected set; }
    }
}
