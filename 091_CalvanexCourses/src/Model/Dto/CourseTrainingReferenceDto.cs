using System;
using ProtoBuf;

namespace Calvanex.Courses.Model.Dto
{
    /// <summary>
    /// A course's training reference as the course generator writes it into the package: the
    /// fields of the package's TrainingReferenceStub under the same numbers, then whether the
    /// training went into the course and whether its material needs no confirmation.
    /// </summary>
    [ProtoContract]
    public class CourseTrainingReferenceDto
    {
        [ProtoMember(1)] public Guid Id { get; set; }

        [ProtoMember(2)] public string Code { get; set; }

        [ProtoMember(3)] public bool IsTrainingIncludeIntoCourse { get; set; }

        [ProtoMember(4)] public bool MaterialNotRequireConfirm { get; set; }
    }
}
