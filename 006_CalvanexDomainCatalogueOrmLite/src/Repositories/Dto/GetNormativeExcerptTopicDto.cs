/*
 * Reads just the id and name of NormativeExcerptTopics rows.
 */
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("NormativeExcerptTopics")]
    public class GetNormativeExcerptTopicDto
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
