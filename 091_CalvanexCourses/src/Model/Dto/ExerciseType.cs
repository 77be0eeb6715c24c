namespace Calvanex.Courses.Model.Dto
{
    /// <summary>
    /// The kind of an exercise variant; a PageNumber variant may have no areas.
    /// </summary>
    public enum ExerciseType
    {
        PageNumber
    }
}
