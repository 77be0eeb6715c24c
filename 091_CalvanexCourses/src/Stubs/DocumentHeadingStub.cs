/*
 * Protobuf-serialized list of heading Guids; Headings stays null unless set.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Courses.Stubs
{
	[ProtoContract]
	public class DocumentHeadingStub
	{
		[ProtoMember(1)]
		public IList<Guid> Headings { get; set; }
	}
}
