using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    /// <summary>
    /// The unique id and order of a branch (the predefined container branches).
    /// </summary>
    [Alias("Branches")]
    public class ContainerBranchUidDto
    {
        public Guid UniqueId { get; set; }

        public int Order { get; set; }
    }
}
