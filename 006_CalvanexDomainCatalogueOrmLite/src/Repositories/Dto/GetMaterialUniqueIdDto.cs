/*
 * Projects Materials rows to the integer key, the type read as a string, the Guid and the code.
 */
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("Materials")]
    public class GetMaterialUniqueIdDto
    {
        public int Id { get; set; }
        public string MaterialType { get; set; }
        public Guid MaterialId { get; set; }
        public string Code { get; set; }
    }
}
