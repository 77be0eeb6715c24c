/*
 * Protobuf ticket with id, number and question ids; Version has no ProtoMember, so serialization
 * leaves it out.
 */
using ProtoBuf;

namespace Calvanex.Exam.Domain.Entities;

[ProtoContract]
public class Ticket
{
    [ProtoMember(1)]
    public Guid Id { get; set; }

    public int Version { get; set; }

    [ProtoMember(2)]
    public int Number { get; set; }

    [ProtoMember(3)]
    public IList<Guid> Questions { get; set; }
}
