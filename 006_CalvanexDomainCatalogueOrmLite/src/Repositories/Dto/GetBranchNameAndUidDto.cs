/*
 * Projects Branches rows down to their unique id, name and order columns.
 */
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Branches")]
    public class GetBranchNameAndUidDto
    {
        public Guid UniqueId { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
    }
}
