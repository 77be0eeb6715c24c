using System;
using ProtoBuf;

namespace Calvanex.Courses.Stubs
{
    /// <summary>
    /// A PDF document reference as the course package stores it under /pdf (the fields the course
    /// writer puts there: id, name, file name, folder).
    /// </summary>
    [ProtoContract]
    public class PdfDocumentReferenceStub : StubBase<ICourseFacade, CoursePdfDocumentReference>
    {
        [ProtoMember(1)] public override Guid Id { get; set; }

        [ProtoMember(2)] public string Name { get; set; }

        [ProtoMember(3)] public string FileName { get; set; }

        [ProtoMember(4)] public string Directory { get; set; }

        public override CoursePdfDocumentReference ToMember(ICourseFacade facade)
        {
            return new CoursePdfDocumentReference(Id, Version, Name, FileName);
        }
    }
}
