using System;
using ProtoBuf;

namespace Calvanex.Courses.Model.Dto
{
    /// <summary>
    /// A variant of an exercise: its kind, its areas and its svg (by file name in the source, by
    /// id in the package).
    /// </summary>
    [ProtoContract]
    public class ExerciseVariantDto
    {
        [ProtoMember(1)] public Guid Id { get; set; }

        [ProtoMember(2)] public Guid SvgId { get; set; }

        [ProtoMember(3)] public ExerciseType ExerciseType { get; set; }

        [ProtoMember(4)] public string[] ExerciseVariantAreas { get; set; }

        public string SvgName { get; set; }
    }
}
