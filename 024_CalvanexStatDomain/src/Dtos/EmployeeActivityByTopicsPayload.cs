/*
 * Course payload plus a topic name and number; the topic strategy skips records whose TopicName is
 * blank.
 */
namespace Calvanex.Stat.Domain.Dtos;

public class EmployeeActivityByTopicsPayload
    : EmployeeActivityByCoursesPayload {

    public string TopicName { get; set; } = null!;

    public int TopicNumber { get; set; }
}
