/*
 * Event record that also stores exception text as a string.
 */
namespace Calvanex.Domain.Exam.Entities
{
    public abstract class UnhandledEvent : Event
    {
        public virtual string Exception { get; set; }
    }

}
