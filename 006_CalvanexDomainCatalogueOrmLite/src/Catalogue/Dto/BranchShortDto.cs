using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    /// <summary>
    /// The few Branches columns BranchService reads (CatalogueQueryParts.BranchesByUserCategoryOnNode
    /// and BranchesByProfileOnNode).
    /// </summary>
    [Alias("Branches")]
    public class BranchShortDto
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public Guid UniqueId { get; set; }

        public CourseSource Origin { get; set; }

        public int Order { get; set; }

        public int? ParentId { get; set; }

        public int? UserMaterialBranchCategoryId { get; set; }
    }
}
