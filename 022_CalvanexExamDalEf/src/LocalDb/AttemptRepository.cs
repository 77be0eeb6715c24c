/*
 * Queries stored attempts through the generic repository, without change tracking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Repositories;

namespace Calvanex.Exam.Dal.Ef.LocalDb
{
    public class AttemptRepository : IAttemptRepository
    {
        private readonly IRepository<Attempt, Guid> _attemptRepository;

        public AttemptRepository(IRepository<Attempt, Guid> attemptRepository)
        {
            _attemptRepository = attemptRepository;
        }

        public Task<List<Attempt>> GetAllAsync(Guid exeptAttemptId, Guid employeeId, DateTime periodEnd, DateTime periodStart)
        {
            // Keeps one employee's attempts that have no ProfileResult and a CreatedBy in
            // [periodStart, periodEnd), excluding exeptAttemptId. periodEnd comes before
            // periodStart in the parameter list.
            return _attemptRepository.GetAll()
                .Where(e => e.ProfileResult == null && e.EmployeeId == employeeId && e.CreatedBy >= periodStart && e.CreatedBy < periodEnd && e.Id != exeptAttemptId)
                .AsNoTracking()
                .ToListAsync();
        }
    }
}
