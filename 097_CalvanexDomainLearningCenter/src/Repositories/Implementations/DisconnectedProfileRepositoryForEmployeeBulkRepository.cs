using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The profiles of a node's database as the employees' bulk upload reads them.
    /// </summary>
    public class DisconnectedProfileRepositoryForEmployeeBulkRepository : DisconnectedProfileRepository
    {
        public DisconnectedProfileRepositoryForEmployeeBulkRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection)
        {
        }
    }
}
