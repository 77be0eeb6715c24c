/*
 * Carries the name and node Guid written as a new NormativeExcerpts row.
 */
using ServiceStack.DataAnnotations;
using System;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("NormativeExcerpts")]
    public class CreateNormativeExcerptDto
    {
        public string Name { get; set; }
        public Guid NodeId { get; set; }
    }
}
