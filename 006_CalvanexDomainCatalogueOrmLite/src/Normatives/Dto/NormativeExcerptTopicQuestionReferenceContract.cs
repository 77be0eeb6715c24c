/*
 * Protocol Buffers contract for a question reference, naming both the normative and the question
 * by Guid.
 */
using System;
using ProtoBuf;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    [ProtoContract]
    public class NormativeExcerptTopicQuestionReferenceContract
    {
        [ProtoMember(1)]
        public Guid NormativeId { get; set; }

        [ProtoMember(2)]
        public Guid QuestionId { get; set; }
    }
}
