/*
 * Raised for an attempt that is already finished; the message embeds the attempt id.
 */
namespace Calvanex.Exam.Domain.Entities.Exceptions;

public class AttemptAlreadyFinishedException : Exception
{
    public AttemptAlreadyFinishedException(Guid Id)
        : base($"Attempt [{Id}] has already been finished.")
    {
    }
}
