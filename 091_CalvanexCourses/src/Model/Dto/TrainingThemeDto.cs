using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

namespace Calvanex.Courses.Model.Dto
{
    /// <summary>
    /// A theme of a training: read from the training's source (title, percent, the names of its
    /// exercises) and written into the package numbered, with the ids of its exercises.
    /// </summary>
    [ProtoContract]
    public class TrainingThemeDto
    {
        [ProtoMember(1)] public int Number { get; set; }

        [ProtoMember(2)] public string Title { get; set; }

        [ProtoMember(3)] public Guid[] Exercises { get; set; }

        [ProtoMember(4)] public int Percent { get; set; }

        public List<string> ExerciseNames { get; set; }

        /// <summary>
        /// True when the source theme names at least one exercise.
        /// </summary>
        public bool HasExercises()
        {
            return ExerciseNames != null && ExerciseNames.Any();
        }

        /// <summary>
        /// A theme is written into the package only when it holds exercises.
        /// </summary>
        public bool IsValid()
        {
            return Exercises != null && Exercises.Length > 0;
        }
    }
}
