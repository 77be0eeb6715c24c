/*
 * A topic row from NormativeExcerptTopics used in the excerpt tree; ExcerptId links it to its
 * excerpt but is left out of serialized output.
 */
using System.Runtime.Serialization;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    [DataContract]
    [Alias("NormativeExcerptTopics")]
    public class GetExcerptTreeTopicDto
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [IgnoreDataMember]
        public int ExcerptId { get; set; }
    }
}
