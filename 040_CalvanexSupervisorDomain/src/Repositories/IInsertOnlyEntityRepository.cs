/*
 * Declares a repository that only adds entities of type T, asynchronously.
 */
using System.Threading.Tasks;

namespace Calvanex.Supervisor.Domain.Repositories
{
    public interface IInsertOnlyEntityRepository<T>
    {
        Task InsertAsync(T entity);
    }
}
