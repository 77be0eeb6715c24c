namespace Calvanex.Domain.LearningCenter.Repositories
{
    /// <summary>
    /// The employees, written with optimistic locking (handed to the LMS integration employee
    /// service).
    /// </summary>
    public interface IOptimisticLockDisconnectedEmployeeRepository
    {
    }
}
