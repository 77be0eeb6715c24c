/*
 * Returns the highest event sequence number as a long.
 */
namespace Calvanex.Exam.Domain.Repositories;

public interface IEventRepository
{
    Task<long> FetchMaxSequenceAsync();
}
