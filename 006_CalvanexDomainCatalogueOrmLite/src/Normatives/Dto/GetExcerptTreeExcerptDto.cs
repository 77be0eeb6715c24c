/*
 * Maps the NormativeExcerpts table for reading an excerpt tree and serializes its members under
 * lowercase names; Ignore keeps Topics out of the table mapping, so Topics has to be filled
 * separately.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ServiceStack.DataAnnotations;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    [DataContract]
    [Alias("NormativeExcerpts")]
    public class GetExcerptTreeExcerptDto
    {
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "topics")]
        [Ignore]
        public IEnumerable<GetExcerptTreeTopicDto> Topics { get; set; }
    }
}
