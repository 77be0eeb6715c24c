using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.ProfileResults;

namespace Calvanex.Domain.Exam.NHibernate.Schema
{
    /// <summary>
    /// One page of the employees' reduced profile results that match the filter, with the total count.
    /// </summary>
    public interface IDisconnectedReducedEmployeeProfileResultRepository
    {
        ReducedCollectionProfileResult GetAll(ProfileResultsFilter filter, PagingValues paging);
    }
}
