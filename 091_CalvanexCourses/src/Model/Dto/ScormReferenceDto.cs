using System;
using ProtoBuf;

namespace Calvanex.Courses.Model.Dto
{
    /// <summary>
    /// A SCORM module of a course or training package: the fields of the package's
    /// ScormReferenceStub under the same numbers, then how it is played.
    /// </summary>
    [ProtoContract]
    public class ScormReferenceDto
    {
        [ProtoMember(1)] public Guid Id { get; set; }

        [ProtoMember(2)] public string Name { get; set; }

        [ProtoMember(3)] public string Link { get; set; }

        [ProtoMember(4)] public string Directory { get; set; }

        [ProtoMember(5)] public bool ISpringIntegration { get; set; }

        [ProtoMember(6)] public bool IsResponsive { get; set; }

        [ProtoMember(7)] public bool NotRequireConfirm { get; set; }

        /// <summary>
        /// The module's archive in the training source, extracted into the package.
        /// </summary>
        public string Path { get; set; }
    }
}
