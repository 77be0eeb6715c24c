/*
 * Creates lazy branches generated from normatives. The course, excerpt-topic and container
 * repositories are fixed once at construction. The DTO and distribution provider are supplied on
 * each Create call.
 */
using System;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Normatives;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    public class LazyGeneratedFromNormativesUserMaterialBranchFactory : IGeneratedFromNormativesUserMaterialBranchFactory
    {
        private ICourseRepository _courseRepository;
        private INormativeExcerptTopicRepository _excerptTopicRepository;
        private IContainerBranchRepository _containerBranchRepository;

        public LazyGeneratedFromNormativesUserMaterialBranchFactory(
            ICourseRepository courseRepository,
            INormativeExcerptTopicRepository excerptTopicRepository,
            IContainerBranchRepository containerBranchRepository)
        {
            // The container repository is passed on where an IRepository<ContainerBranch, int> is
            // expected, so the same instance serves every branch this factory creates.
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

            _excerptTopicRepository = excerptTopicRepository;
            _courseRepository = courseRepository;
            _containerBranchRepository = containerBranchRepository;
        }

        /// <summary>
        /// Returns a new instance on every call with no caching. No repository is queried here,
        /// because all loading is deferred to the created branch.
        /// </summary>
        public GeneratedFromNormativesUserMaterialBranch Create(GeneratedFromNormativesMaterialBranchDto dto, INormativeExcerptTopicDistributionProvider distributionProvider)
        {
            if (dto == null)
            {
                throw new ArgumentNullException("dto");
            }

            if (distributionProvider == null)
            {
                throw new ArgumentNullException("distributionProvider");
            }

            return new LazyGeneratedFromNormativesMaterialBranch(dto, distributionProvider, _courseRepository, _excerptTopicRepository, _containerBranchRepository);
        }
    }
}
