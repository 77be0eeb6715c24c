/*
 * Gives disconnected read, insert and update access to profile results, which are carried as
 * ProfileResultDto objects.
 */
using Calvanex.Domain.Exam.NHibernate.Repositories.Implementations;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Repositories
{
    public interface IDisconnectedProfileResultSchemaRepositoryForShifting : IReadOnlyDisconnectedEntityRepository<ProfileResultDto>,
        IDisconnectedEntityRepositoryWithInsert<ProfileResultDto>, IDisconnectedEntityRepositoryWithUpdate<ProfileResultDto>
    {
    }
}
