/*
 * Builds a created-by-user material branch from a DTO that carries a category id, adding topic
 * distribution data on top of the mapping done by the generic lazy base.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy
{
    using System;
    using Entities;
    using global::Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
    using global::Calvanex.Domain.Common;
    using global::Calvanex.Domain.Common.Nodes;

    internal class LazyCreatedByUserMaterialBranch :
        LazyCreatedByUserMaterialBranchBase<CreatedByUserMaterialBranchDtoWithCategoryId>
    {
        public LazyCreatedByUserMaterialBranch(IRepository<Node, Guid> nodeRepository,
            IRepository<ContainerBranch, int> containerBranchRepository,
            ICourseRepository courseRepository,
            CreatedByUserMaterialBranchDtoWithCategoryId dto,
            IDirectoryRepository<UserMaterialCategory, int> materialCategoryRepository)
            : base(
                nodeRepository, containerBranchRepository, courseRepository, dto, materialCategoryRepository) {}

        /// <summary>
        /// Runs the base mapping first, which also sets Category, then fills the two topic
        /// distribution properties.
        /// </summary>
        protected override void MapProperties(CreatedByUserMaterialBranchDtoWithCategoryId dto)
        {
            base.MapProperties(dto);
            // A null distribution from the DTO becomes an empty dictionary, and a null
            // distribution type becomes 0, so neither property is left null.
            TopicsDistribution = dto.TopicsDistribution ?? new System.Collections.Generic.Dictionary<Guid, double>();
            TopicsDistributionType = dto.TopicsDistributionType ?? 0;
        }
    }
}
