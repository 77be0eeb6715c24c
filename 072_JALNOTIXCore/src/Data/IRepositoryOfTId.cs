/*
 * Repository keyed by TId and queryable, with get, load and delete by id that return object
 * results.
 */
using System.Linq;

namespace JALNOTIX.Core.Data
{
    public interface IRepository<in TId> : IQueryable
    {
        object GetById(TId id);
        object LoadById(TId id);
        void DeleteById(TId id);
    }
}
