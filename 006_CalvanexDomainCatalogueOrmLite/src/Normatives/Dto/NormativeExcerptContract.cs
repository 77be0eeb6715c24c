/*
 * Protocol Buffers contract for an excerpt: its name and its topic contracts, tagged 1 and 2.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    [ProtoContract]
    public class NormativeExcerptContract
    {
        [ProtoMember(1)]
        public string Name { get; set; }

        [ProtoMember(2)]
        public List<NormativeExcerptTopicContract> Topics { get; set; }
    }
}
