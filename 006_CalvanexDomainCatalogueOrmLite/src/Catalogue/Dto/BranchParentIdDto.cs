using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    /// <summary>
    /// Partial update of a branch's parent.
    /// </summary>
    [Alias("Branches")]
    public class BranchParentIdDto
    {
        public int? ParentId { get; set; }
    }
}
