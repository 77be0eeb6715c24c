/*
 * Records content that could not be handled, together with its exception text; Create stamps local
 * time, not UTC.
 */
namespace Calvanex.Sub.Domain.Entities;

public class UnhandledEvent : Entity<int>
{
    public string Content { get; set; }
    public string Exception { get; set; }

    public static UnhandledEvent Create(string content, string exception)
    {
        return new UnhandledEvent {Content = content, Timestamp = DateTime.Now, Exception = exception};
    }
}
