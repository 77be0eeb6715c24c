namespace Calvanex.Sub.Domain.Repositories;

public interface IFetchMaxCoursesUpdateQueueItemSequenceRepository
{
    /// <summary>
    /// The highest stored queue item sequence, 0 for an empty queue.
    /// </summary>
    Task<long> FetchAsync();
}
