/*
 * Attempt status values. All is zero, so it is also the default value.
 */
namespace Calvanex.Domain.Exam.Attempts
{
    public enum StatusType
    {
        All,
        Passed,
        Failed,
        InProgress,
        NotPassed
    }
}
