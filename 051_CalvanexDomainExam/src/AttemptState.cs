/*
 * Four attempt states with explicit values 0 to 3.
 */
namespace Calvanex.Domain.Exam {
    public enum AttemptState {
        Started = 0,
        Expired = 1,
        Passed = 2,
        Failed = 3
    }
}
