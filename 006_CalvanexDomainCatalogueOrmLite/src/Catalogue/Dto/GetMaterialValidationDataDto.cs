using System;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Catalogue.Dto
{
    /// <summary>
    /// The issue date and checksum of a stored material version (the update's validation).
    /// </summary>
    [Alias("Materials")]
    public class GetMaterialValidationDataDto
    {
        public DateTime DateIssued { get; set; }

        public string Checksum { get; set; }
    }
}
