/*
 * Protocol Buffers contract for a test built from normatives, tagged 1 to 8: code, name,
 * profession, excerpt, topic distribution, ticket count, questions per ticket and allowed
 * mistakes. Here the distribution is keyed by int, while the entity form keys it by topic object.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    [ProtoContract]
    public class TestFromNormativesContract
    {
        [ProtoMember(1)]
        public string Code { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public ProfessionContract Profession { get; set; }

        [ProtoMember(4)]
        public NormativeExcerptContract Excerpt { get; set; }

        [ProtoMember(5)]
        public IDictionary<int, double> TopicsDistribution { get; set; }

        [ProtoMember(6)]
        public int TicketsAmount { get; set; }

        [ProtoMember(7)]
        public int QuestionsInTicket { get; set; }

        [ProtoMember(8)]
        public int AllowedMistakesCount { get; set; }
    }
}
