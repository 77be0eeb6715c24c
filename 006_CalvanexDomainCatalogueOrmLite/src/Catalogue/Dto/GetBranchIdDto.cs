/*
 * Minimal OrmLite mapping of the Branches table that reads only the Id column.
 */
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    [Alias("Branches")]
    public class GetBranchIdDto
    {
        public int Id { get; set; }
    }
}
