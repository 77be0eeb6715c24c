using System;
using ProtoBuf;

namespace Calvanex.Courses.Model.Dto
{
    /// <summary>
    /// A course's PdfDocument reference as the course generator writes it into the package: the
    /// fields of the package's PdfDocumentReferenceStub under the same numbers.
    /// </summary>
    [ProtoContract]
    public class PdfDocumentReferenceDto
    {
        [ProtoMember(1)] public Guid Id { get; set; }

        [ProtoMember(2)] public string Name { get; set; }

        [ProtoMember(3)] public string FileName { get; set; }

        [ProtoMember(4)] public string Directory { get; set; }
    }
}
