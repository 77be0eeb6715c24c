namespace Calvanex.Exam.Domain.Entities;

/// <summary>
/// A course (material branch of the catalogue) offered to an employee, with its status for him.
/// </summary>
public class Course : Entity<Guid>
{
    public string Name { get; set; }
    public string Code { get; set; }
    public string FileName { get; set; }
    public bool? IsQuestionnaire { get; set; }
    public string AreaName { get; set; }
    public string AreaImgClass { get; set; }
    public CourseStatus Status { get; set; }
    public string LastAttemptId { get; set; }
}
