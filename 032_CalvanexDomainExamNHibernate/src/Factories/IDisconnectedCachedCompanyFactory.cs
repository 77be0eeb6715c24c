/*
 * Gets or creates the CachedCompanySchema that corresponds to a given Company.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Factories
{
    public interface IDisconnectedCachedCompanyFactory
    {
        CachedCompanySchema GetOrCreateCachedCompany(Company company);
    }
}
