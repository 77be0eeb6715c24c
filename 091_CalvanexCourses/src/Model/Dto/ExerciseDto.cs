using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Calvanex.Courses.Model.Dto
{
    /// <summary>
    /// An exercise of a training: read from its source folder's exercise.json (Name, Code,
    /// variants by svg file name; FolderName set by the reader) and written into the package with
    /// new ids (Title, variants by svg id). Svg lists the source files the package writer copies.
    /// </summary>
    [ProtoContract]
    public class ExerciseDto
    {
        [ProtoMember(1)] public Guid Id { get; set; }

        [ProtoMember(2)] public string Code { get; set; }

        [ProtoMember(3)] public string Title { get; set; }

        [ProtoMember(4)] public IDictionary<string, string> PlayerSettings { get; set; }

        [ProtoMember(5)] public ExerciseVariantDto[] ExerciseVariants { get; set; }

        public string Name { get; set; }

        public string FolderName { get; set; }

        public ExerciseSvg[] Svg { get; set; }
    }
}
