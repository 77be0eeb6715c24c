/*
 * Holds an employee's profile and turns it into AddEmployee or TryUpdateEmployee events for the
 * local queue. Both events carry the same payload from ToPayload, so they always send the same
 * fields.
 */
namespace Calvanex.Exam.Domain.Entities;

/// <summary>
/// An employee authorized by an LMS on a workplace (token) of a node.
/// </summary>
public class Employee : Entity<Guid>
{
    public int ProfileId { get; set; }
    public string Login { get; set; }
    public string PersonnelNumber { get; set; }
    public string FullName { get; set; }
    public string Email { get; set; }
    public string Organization { get; set; }
    public string Position { get; set; }
    public Guid WorkPlaceToken { get; set; }
    public string CalvanexNodeName { get; set; }

    public Event ToAddEvent() => Event.Create(EventType.AddEmployee, ToPayload());

    public Event ToUpdateEvent() => Event.Create(EventType.TryUpdateEmployee, ToPayload());

    /// <summary>
    /// Event.Create serializes this anonymous object to JSON, so these property names become the
    /// payload's keys.
    /// </summary>
    private object ToPayload() => new
    {
        Id,
        ProfileId,
        Login,
        PersonnelNumber,
        FullName,
        Email,
        Organization,
        Position,
        WorkPlaceToken,
        CalvanexNodeName
    };
}
