using System;
using System.Collections.Generic;
using ProtoBuf;
using Calvanex.Courses.Tickets;

namespace Calvanex.Courses
{
	/// <summary>
	/// A generated ticket: its number and the ids of its questions (the same shape as the package
	/// contract's TicketDto).
	/// </summary>
	[ProtoContract]
	public class TicketDto : IQuestionGroup<Guid>
	{
		[ProtoMember(1)]
		public virtual Guid Id { get; set; }

		[ProtoMember(2)]
		public int Number { get; set; }

		[ProtoMember(3)]
		public IList<Guid> Questions { get; set; }

		IEnumerable<Guid> IQuestionGroup<Guid>.Questions { get { return Questions; } }
	}
}
