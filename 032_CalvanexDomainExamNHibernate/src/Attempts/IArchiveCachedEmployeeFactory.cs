/*
 * Returns the CachedEmployeeSchema for a cached employee id, built with an archive employee DTO.
 */
using Calvanex.Domain.Exam.NHibernate.Attempts.Dto;
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    public interface IArchiveCachedEmployeeFactory
    {
        CachedEmployeeSchema GetOrCreateCachedEmployee(int cachedEmployeeId, ArchiveEmployeeDto employeeDto);
    }
}
