/*
 * A protobuf record of one instruction document item: its id, name, child ids, optional parent and
 * order. ToMember turns it into an InstructionDocumentItem bound to a facade.
 */
using System.Collections.Generic;
using System;
using ProtoBuf;
using Calvanex.Courses.Stubs;

namespace Calvanex.Briefing.Instructions
{
	[ProtoContract]
	public class DocumentItemStub : StubBase<IDocumentBasedFacade, InstructionDocumentItem>
	{
		public DocumentItemStub()
		{
			// Starting with an empty list means a stub built in code never has a null Items.
			this.Items = new List<Guid>();
		}

		/// <summary>
		/// The override only attaches protobuf tag 1 to the base Id.
		/// </summary>
		[ProtoMember(1)]
		public override Guid Id
		{
			get { return base.Id; }
			set { base.Id = value; }
		}

		[ProtoMember(2)]
		public string Name { get; set; }

		[ProtoMember(3)]
		public IList<Guid> Items { get; set; }

		[ProtoMember(4)]
		public Guid? Parent { get; set; }

		[ProtoMember(5)]
		public Int32 Order { get; set; }

		public override InstructionDocumentItem ToMember(IDocumentBasedFacade facade)
		{
			return new InstructionDocumentItem(this, facade);
		}
	}
}
