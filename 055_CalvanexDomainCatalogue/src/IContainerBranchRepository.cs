using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Simple;
using Calvanex.Domain.Common;

namespace Calvanex.Domain.Catalogue
{
    /// <summary>
    /// Facade on CatalogueRepository{TMaterial}
    /// </summary>
    public interface IContainerBranchRepository : IRepository<ContainerBranch, int>, IInsertableRepository<ContainerBranch, int>, IEntityProvider<ContainerBranch, int>
    {
        /// <summary>
        /// should receive id of PersonalUploaded
        /// </summary>
        int GetPersonalUploadedSubBranchId();

        /// <summary>
        /// should receive id of PersonalGenerated
        /// </summary>
        int GetPersonalGeneratedSubBranchId();

        /// <summary>
        /// should receive or crate initial branch in normative
        /// </summary>
        int GetNormativeSubBranchId(string name);

        /// <summary>
        /// should receive or crate generated branch in normative
        /// </summary>
        int GetGeneratedSubBranchId(string name, List<(int categoryId, string categoryName)> categoriesIdsWithNames);

        /// <summary>
        /// should receive or crate uploaded branch in normative
        /// </summary>
        int GetUploadedSubBranchId(string name, List<(int categoryId, string categoryName)> categoriesIdsWithNames);

        /// <summary>
        /// should receive id of PersonalNormativeDefault
        /// </summary>
        int GetNormativeDefaultSubBranchId();
    }
}
