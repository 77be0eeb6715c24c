/*
 * Protocol Buffers contract that carries only a profession's name.
 */
using ProtoBuf;

namespace Calvanex.Domain.Catalogue.OrmLite.Normatives.Dto
{
    [ProtoContract]
    public class ProfessionContract
    {
        [ProtoMember(1)]
        public string Name { get; set; }
    }
}
