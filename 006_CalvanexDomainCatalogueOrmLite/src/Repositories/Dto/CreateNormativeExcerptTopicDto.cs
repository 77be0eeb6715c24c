/*
 * Carries the name and owning excerpt id for a new NormativeExcerptTopics row.
 */
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto
{
    [Alias("NormativeExcerptTopics")]
    public class CreateNormativeExcerptTopicDto
    {
        public string Name { get; set; }
        public int ExcerptId { get; set; }
    }
}
