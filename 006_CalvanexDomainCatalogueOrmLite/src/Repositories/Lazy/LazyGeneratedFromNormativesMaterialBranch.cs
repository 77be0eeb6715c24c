/*
 * Builds a catalogue course branch generated from normatives out of a flat DTO. The constructor
 * checks its dependencies and stores what the lazy loaders need. It then calls MapProperties to
 * copy scalar fields, to build the excerpt and profession from DTO columns, and, when a tickets
 * count is present, to wrap the course in a GeneratedUserCourseLazyWrapper. The parent container
 * and the topic distribution are each fetched only on the first read of Parent or
 * TopicsDistribution.
 */
using System;
using System.Collections.Generic;

using ServiceStack.OrmLite;

using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    class LazyGeneratedFromNormativesMaterialBranch : GeneratedFromNormativesUserMaterialBranch
    {
        private IRepository<ContainerBranch, int> _containerBranchRepository;
        private INormativeExcerptTopicDistributionProvider _distributionProvider;
        private int _parentId;

        /// <summary>
        /// Set by MapProperties and exposed read-only through Excerpt.
        /// </summary>
        private NormativeExcerpt _excerpt;

        private Profession _profession;
        private Lazy<ContainerBranch> _parent;
        private Lazy<IDictionary<NormativeExcerptTopic, double>> _distribution;

        public LazyGeneratedFromNormativesMaterialBranch(
            GeneratedFromNormativesMaterialBranchDto dto,
            INormativeExcerptTopicDistributionProvider distributionProvider,
            ICourseRepository courseRepository,
            INormativeExcerptTopicRepository excerptTopicRepository,
            IRepository<ContainerBranch, int> containerBranchRepository)
        {
            if (dto == null)
            {
                throw new ArgumentNullException("dto");
            }

            if (distributionProvider == null)
            {
                throw new ArgumentNullException("distributionProvider");
            }

            if (courseRepository == null)
            {
                throw new ArgumentNullException("courseRepository");
            }

            if (excerptTopicRepository == null)
            {
                throw new ArgumentNullException("excerptTopicRepository");
            }

            if (containerBranchRepository == null)
            {
                throw new ArgumentNullException("containerBranchRepository");
            }

            // These fields and the two lazy holders are assigned before the virtual MapProperties
            // call. As a result, Parent and TopicsDistribution are usable if mapping touches them.
            _parentId = dto.ParentId;
            _distributionProvider = distributionProvider;
            _containerBranchRepository = containerBranchRepository;

            _parent = new Lazy<ContainerBranch>(GetParent);
            _distribution = new Lazy<IDictionary<NormativeExcerptTopic, double>>(GetDistribution);

            MapProperties(dto, courseRepository, excerptTopicRepository);
        }

        protected virtual void MapProperties(GeneratedFromNormativesMaterialBranchDto dto, ICourseRepository courseRepository, INormativeExcerptTopicRepository excerptTopicRepository)
        {
            // Fixed for every instance, whatever the DTO holds.
            CatalogueType = MaterialType.Course;
            Origin = CourseSource.GeneratedFromNormatives;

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

            // Only the excerpt's name is copied eagerly. The rest of the excerpt is left to
            // LazyNormativeExcerpt, keyed by ExcerptId.
            _excerpt = new LazyNormativeExcerpt(dto.ExcerptId, excerptTopicRepository)
            {
                Name = dto.ExcerptName
            };

            // When ProfessionId is absent, Profession stays null even if a ProfessionName is
            // present.
            if (dto.ProfessionId.HasValue)
            {
                _profession = new Profession
                {
                    Id = dto.ProfessionId.Value,
                    Name = dto.ProfessionName
                };
            }

            // UniqueId was assigned above from the DTO and becomes the wrapper's MaterialId, so
            // that assignment must come first. When CurrentTicketsCount is absent, Material is not
            // assigned and keeps its default of null.
            if (dto.CurrentTicketsCount.HasValue)
            {
                Material = new GeneratedUserCourseLazyWrapper(courseRepository, dto.CurrentTicketsCount.Value, UniqueId);
            }
        }

        private ContainerBranch GetParent()
        {
            return _containerBranchRepository.GetById(_parentId);
        }

        private IDictionary<NormativeExcerptTopic, double> GetDistribution()
        {
            // Uses Id as it is on the first read of TopicsDistribution.
            return _distributionProvider.GetTopicsDistribution(Id);
        }

        public override Profession Profession => _profession;

        public override NormativeExcerpt Excerpt => _excerpt;

        public override MaterialBase Material { get; protected set; }

        public override BranchBase Parent
        {
            get { return _parent.Value; }
            // A null value also fails the `as` cast and is rejected here, so Parent can only be
            // replaced by a real ContainerBranch.
            protected set
            {
                var parent = value as ContainerBranch;

                if (parent == null)
                {
                    throw new ArgumentException("Only ContainerBranch is allowed as a Parent");
                }

                _parent = new Lazy<ContainerBranch>(() => parent);
            }
        }

        public override IDictionary<NormativeExcerptTopic, double> TopicsDistribution
        {
            get { return _distribution.Value; }
            protected set
            {
                // Null is refused so that the getter never yields null from a set value. A
                // provider result is returned as it comes.
                if (value == null)
                {
                    throw new InvalidOperationException("TopicsDistribution can't be set to null");
                }

                _distribution = new Lazy<IDictionary<NormativeExcerptTopic, double>>(()=>value);
            }
        }
    }
}
