/*
 * Protocol Buffers contract for a briefing theme with its title, instruction codes and percent,
 * rebuilt into a domain theme by ToMember with a briefing facade.
 */
using System;
using Calvanex.Briefing.Briefings;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Courses.Stubs;
using ProtoBuf;

namespace Calvanex.Briefing.Stubs
{
	[ProtoContract]
	public class BriefingThemeStub : StubBase<IBriefingFacade, Briefings.BriefingTheme>
	{
		/// <summary>
		/// The override exists only to put tag 1 on the inherited Id.
		/// </summary>
		[ProtoMember(1)]
		public override Guid Id
		{
			get { return base.Id; }
			set { base.Id = value; }
		}

		[ProtoMember(2)]
		public string Title { get; set; }

		[ProtoMember(3)]
		public string[] InstructionsCodes { get; set; }

		[ProtoMember(4)]
		public int Percent { get; set; }

		public override Briefings.BriefingTheme ToMember(IBriefingFacade facade)
		{
			return new Briefings.BriefingTheme(this, facade);
		}
	}
}
