/*
 * Protocol Buffers contract for a topic: its id, its name and the question references in it,
 * tagged 1 to 3.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    [ProtoContract]
    public class NormativeExcerptTopicContract
    {
        [ProtoMember(1)]
        public int Id { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public List<NormativeExcerptTopicQuestionReferenceContract> Questions { get; set; }
    }
}
