using System;
using ProtoBuf;

namespace Calvanex.Courses.Model.Dto
{
    /// <summary>
    /// A course's Document reference as the course generator writes it into the package: the
    /// fields of the package's DocumentReferenceStub under the same numbers.
    /// </summary>
    [ProtoContract]
    public class DocumentReferenceDto
    {
        [ProtoMember(1)] public Guid Id { get; set; }

        [ProtoMember(2)] public string Name { get; set; }

        [ProtoMember(3)] public string FileName { get; set; }

        [ProtoMember(4)] public string Directory { get; set; }
    }
}
