/*
 * Signals that the answer to the given question may not be changed; the message embeds the
 * question id.
 */
namespace Calvanex.Exam.Domain.Entities.Exceptions;

public class NavigationNotAllowedException : Exception
{
    public NavigationNotAllowedException(Guid QuestionId)
        : base($"Change answer on question [{QuestionId}] is not allowed.")
    {
    }
}
