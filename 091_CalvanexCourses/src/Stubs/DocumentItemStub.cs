/*
 * Protobuf-serialized form of a normative document item, turned into a NormativeDocumentItem by
 * ToMember using the normative facade.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Courses.Stubs
{
	[ProtoContract]
	public class DocumentItemStub : StubBase<INormativeFacade, NormativeDocumentItem>
	{
		/// <summary>
		/// Both lists start empty rather than null, so a stub without questions or child items
		/// enumerates without a null check.
		/// </summary>
		public DocumentItemStub()
		{
			Questions = new List<Guid>();
			Items = new List<Guid>();
		}

		[ProtoMember(1)] public override Guid Id { get; set; }

		[ProtoMember(2)] public string Number { get; set; }

		[ProtoMember(3)] public string Name { get; set; }

		[ProtoMember(4)] public IList<Guid> Questions { get; set; }

		[ProtoMember(5)] public IList<Guid> Items { get; set; }

		[ProtoMember(6)] public Guid? Parent { get; set; }

		[ProtoMember(7)] public int Order { get; set; }

		public override NormativeDocumentItem ToMember(INormativeFacade facade)
		{
			return new NormativeDocumentItem(this, facade);
		}
	}
}
