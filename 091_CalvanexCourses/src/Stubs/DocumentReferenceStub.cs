/*
 * Protobuf-serialized reference to a course document file.
 */
using System;
using ProtoBuf;

namespace Calvanex.Courses.Stubs
{
    [ProtoContract]
    public class DocumentReferenceStub : StubBase<ICourseFacade, CourseDocumentReference>
    {
        [ProtoMember(1)] public override Guid Id { get; set; }

        [ProtoMember(2)] public string Name { get; set; }

        [ProtoMember(3)] public string FileName { get; set; }

        [ProtoMember(4)] public string Directory { get; set; }

        /// <summary>
        /// Directory is resolved through the facade's course directory at conversion time, not when
        /// the stub is deserialized.
        /// </summary>
        public override CourseDocumentReference ToMember(ICourseFacade facade)
        {
            return new CourseDocumentReference(this, facade.CourseDirectory.GetDirectory(Directory));
        }
    }
}
