/*
 * Resolves a material category name into the chain of category ids and names, from that category
 * up to its root, for repositories of categorized user material branches. A derived class supplies
 * GetParentSubBranchIdByName, which receives that chain. The container branch and category
 * repositories are injected, checked for null and shared with subclasses.
 */
namespace Calvanex.Domain.Catalogue.OrmLite.Repositories {
    using Dto;

    using Entities;

    using I18N;

    using JALNOTIX.Core;

    using ServiceStack.OrmLite;

    using System;
    using System.Collections.Generic;
    using UserMaterialCategory = Calvanex.Domain.Catalogue.Entities.UserMaterialCategory;

    public abstract class OrmLiteCategorizedUserMaterialBranchRepository<TEntity, TShortDto, TLongDto>: OrmLiteUserMaterialBranchRepository<TEntity, TShortDto, TLongDto>
        where TEntity: UserMaterialBranch
        where TShortDto: UserMaterialBranchShortDto, new()
        where TLongDto: TShortDto, new() {
        /// <summary>
        /// A name equal to this localized value is treated like a blank name, so
        /// GetParentsCategoriesIdByName returns null for it.
        /// </summary>
        protected static string sweepValue = global::Calvanex.I18N.Domain.Material.ClearEllipsis;

        protected readonly IContainerBranchRepository _containerBranchRepository;
        protected readonly IDirectoryRepository<UserMaterialCategory, int> _materialCategoryRepository;

        protected OrmLiteCategorizedUserMaterialBranchRepository(
            IDbConnectionFactory factory,
            NodeData nodeData,
            IContainerBranchRepository containerBranchRepository,
            IDirectoryRepository<UserMaterialCategory, int> materialCategoryRepository)
            : base(factory, nodeData) {
            if (containerBranchRepository == null) {
                throw new ArgumentNullException("containerBranchRepository");
            }
            if (materialCategoryRepository == null) {
                throw new ArgumentNullException("materialCategoryRepository");
            }
            _containerBranchRepository = containerBranchRepository;
            _materialCategoryRepository = materialCategoryRepository;
        }

        /// <summary>
        /// Returns the named category first, then each ancestor, nearest first; for C under B under
        /// A the list is [C, B, A]. A blank name or sweepValue yields null rather than an empty
        /// list, so callers must check for null.
        /// </summary>
        protected List<(int id, string name)> GetParentsCategoriesIdByName(string categoryName)
        {
            if (string.IsNullOrWhiteSpace(categoryName) || categoryName == sweepValue)
            {
                return null;
            }
            var category = _materialCategoryRepository.GetOrCreate(categoryName);

            var res = new List<(int, string)> { (category.Id, category.Name) };
            if (!category.ParentId.HasValue)
            {
                return res;
            }

            FindAllParentCategories(res, category.ParentId.Value);

            return res;
        }

        /// <summary>
        /// Appends the category with this id, then recurses on its ParentId, so the walk stops only
        /// at a category that has no parent.
        /// </summary>
        private void FindAllParentCategories(List<(int,string)> parents, int currentCategory)
        {
            var category = _materialCategoryRepository.GetById(currentCategory);

            parents.Add((category.Id, category.Name));

            if (category.ParentId.HasValue)
            {
                FindAllParentCategories(parents, category.ParentId.Value);
            }
        }

        protected abstract int GetParentSubBranchIdByName(string categoryName,
            List<(int, string)> categoriesIdsWithNames);

    }
}
