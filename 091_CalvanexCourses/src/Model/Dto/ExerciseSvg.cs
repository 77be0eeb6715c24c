using System;

namespace Calvanex.Courses.Model.Dto
{
    /// <summary>
    /// An svg file of an exercise: the id it is stored under in the package and its source path.
    /// </summary>
    public class ExerciseSvg
    {
        public Guid Id { get; set; }

        public string Path { get; set; }
    }
}
