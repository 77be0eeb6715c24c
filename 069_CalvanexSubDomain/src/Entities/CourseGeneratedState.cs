/*
 * Stored record of whether a named course was generated for a given courses update message.
 */
namespace Calvanex.Sub.Domain.Entities;

public class CourseGeneratedState : Entity<Guid>
{
    public Guid CoursesUpdateMessageId { get; set; }
    public DateTime? LastUpdated { get; set; }
    public string CourseName { get; set; }
    public bool IsGenerated { get; set; }
}
