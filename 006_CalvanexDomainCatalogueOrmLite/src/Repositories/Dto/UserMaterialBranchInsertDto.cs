/*
 * Extends the short branch row with catalogue type, origin and branch type columns.
 */
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Branches")]
    public class UserMaterialBranchInsertDto : UserMaterialBranchShortDto
    {
        public MaterialType CatalogueType { get; set; }
        public CourseSource Origin { get; set; }
        public BranchType Type { get; set; }
    }
}
