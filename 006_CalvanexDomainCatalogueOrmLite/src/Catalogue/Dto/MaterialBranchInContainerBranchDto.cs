/*
 * Projection of Branches rows to only the Order and ParentId columns, placing a branch under its
 * parent.
 */
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    [Alias("Branches")]
    public class MaterialBranchInContainerBranchDto
    {
        public int Order { get; set; }

        public int ParentId { get; set; }
    }
}
