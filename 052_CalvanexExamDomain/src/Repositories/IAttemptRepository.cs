/*
 * Lists an employee's attempts in a period, leaving out one attempt by id; periodEnd precedes
 * periodStart.
 */
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain.Repositories;

public interface IAttemptRepository
{
    Task<List<Attempt>> GetAllAsync(Guid exeptAttemptId, Guid employeeId,
        DateTime periodEnd, DateTime periodStart);
}
