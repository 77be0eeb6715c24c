/*
 * Protobuf ticket holding a database id, a number and a list of question ids. The explicit
 * interface member returns that list, which stays null until someone sets it.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using ProtoBuf;

namespace Calvanex.Package.Contracts.Courses.Tickets;

[ProtoContract]
[PublicAPI]
public class TicketDto : IQuestionGroup<Guid>
{
    /// <summary>
    ///     Id on db.
    /// </summary>
    [ProtoMember(1)]
    public virtual Guid Id { get; set; }

    [ProtoMember(2)]
    public int Number { get; set; }

    [ProtoMember(3)]
    public IList<Guid> Questions { get; set; }

    IEnumerable<Guid> IQuestionGroup<Guid>.Questions => Questions;
}
