/*
 * Records an event's content together with the exception text it failed with; Create stamps
 * CreatedBy with local time.
 */
namespace Calvanex.Exam.Domain.Entities;

public class UnhandledEvent : Entity<int>
{
    public static UnhandledEvent Create(string content, string exception)
        => new()
        {
            Content = content,
            CreatedBy = DateTime.Now,
            Exception = exception
        };

    public string Content { get; set; }
    public string Exception { get; set; }
}
