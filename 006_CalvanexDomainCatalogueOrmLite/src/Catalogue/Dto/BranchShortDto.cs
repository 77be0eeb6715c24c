using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    /// <summary>
    /// A branch found by one of the branch queries (BranchService): its id and unique id.
    /// </summary>
    public class BranchShortDto
    {
        public int Id { get; set; }

        public Guid UniqueId { get; set; }
    }
}
