using System;
using System.Collections.Generic;
using ProtoBuf;
using Calvanex.Courses.Tickets;

namespace Calvanex.Courses
{
	/// <summary>
	/// A topic of a generated test as the ticket generators and the package writer see it: the ids
	/// of its questions and materials (the same shape as the package contract's TopicDto).
	/// </summary>
	[ProtoContract]
	public class TopicDto : IQuestionGroup<Guid>
	{
		public TopicDto()
		{
			Questions = new List<Guid>(0);
			Documents = new List<Guid>(0);
			PdfDocuments = new List<Guid>(0);
			Scorms = new List<Guid>(0);
			Trainings = new List<Guid>(0);
		}

		[ProtoMember(1)]
		public virtual Guid Id { get; set; }

		public virtual int Version { get; set; }

		[ProtoMember(2)]
		public string Name { get; set; }

		[ProtoMember(3)]
		public string Description { get; set; }

		[ProtoMember(4)]
		public IList<Guid> Questions { get; set; }

		[ProtoMember(5)]
		public IList<Guid> Documents { get; set; }

		[ProtoMember(6)]
		public IList<Guid> Scorms { get; set; }

		[ProtoMember(7)]
		public IList<Guid> PdfDocuments { get; set; }

		[ProtoMember(8)]
		public IList<Guid> Trainings { get; set; }

		[ProtoMember(9)]
		public int TrainingInteractiveModulesCount { get; set; }

		IEnumerable<Guid> IQuestionGroup<Guid>.Questions { get { return Questions; } }
	}
}
