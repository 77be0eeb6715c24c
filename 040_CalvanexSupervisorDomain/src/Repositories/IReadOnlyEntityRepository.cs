/*
 * Declares loading every entity of type T; the callers shown filter the result in memory.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Calvanex.Supervisor.Domain.Repositories
{
    public interface IReadOnlyEntityRepository<T>
    {
        Task<ICollection<T>> GetAllAsync();
    }
}
