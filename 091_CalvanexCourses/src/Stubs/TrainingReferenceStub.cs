using System;
using ProtoBuf;

namespace Calvanex.Courses.Stubs
{
    /// <summary>
    /// A training reference as the course package stores it under /trainings (id and training
    /// code, as the course writer puts them there).
    /// </summary>
    [ProtoContract]
    public class TrainingReferenceStub : StubBase<ICourseFacade, CourseTrainingReference>
    {
        [ProtoMember(1)] public override Guid Id { get; set; }

        [ProtoMember(2)] public string Code { get; set; }

        public override CourseTrainingReference ToMember(ICourseFacade facade)
        {
            return new CourseTrainingReference(Id, Version, Code);
        }
    }
}
