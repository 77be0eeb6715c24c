/*
 * Answers asynchronously whether activation is exclusive.
 */
namespace Calvanex.Exam.Domain;

public interface IExclusiveActivationChecker
{
    Task<bool> IsExclusive();
}
