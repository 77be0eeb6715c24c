using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.ProfileResults;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// The employees' profile results reduced to what the knowledge-control schedule lists, by
    /// filter and page.
    /// </summary>
    public interface IDisconnectedReducedEmployeeProfileResultRepository
    {
        ReducedCollectionProfileResult GetAll(ProfileResultsFilter filter, PagingValues paging);
    }
}
