/*
 * Protocol Buffers contracts for a briefing question and its answers, so they can be serialized
 * and turned back into domain questions through ToMember with a material directory facade.
 */
using System;
using Calvanex.Briefing.Briefings;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Courses;
using Calvanex.Courses.Stubs;
using ProtoBuf;

namespace Calvanex.Briefing.Stubs
{
	[ProtoContract]
	public class BriefingQuestionStub : StubBase<IMaterialDirectoryFacade, BriefingQuestion>
	{
		/// <summary>
		/// Overridden only so the inherited Id gets tag 1; tag numbers define the wire format and
		/// must stay stable for data already serialized.
		/// </summary>
		[ProtoMember(1)]
		public override Guid Id
		{
			get { return base.Id; }
			set { base.Id = value; }
		}

		[ProtoMember(2)]
		public CourseAnswerType AnswerType { get; set; }

		[ProtoMember(3)]
		public BriefingQuestionAnswerStub[] Answers { get; set; }

		[ProtoMember(4)]
		public string InstructionCode { get; set; }

		[ProtoMember(5)]
		public string[] InstructionItemNumbers { get; set; }

		[ProtoMember(6)]
		public string Help { get; set; }

		[ProtoMember(7)]
		public string QuestionMainImg { get; set; }

		public override BriefingQuestion ToMember(IMaterialDirectoryFacade facade)
		{
			return new BriefingQuestion(this, facade);
		}
	}

	[ProtoContract]
	public class BriefingQuestionAnswerStub
	{
		[ProtoMember(1)]
		public int Number { get; set; }

		[ProtoMember(2)]
		public bool IsCorrect { get; set; }
	}
}
