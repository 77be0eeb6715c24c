/*
 * Returns an IQueryable of any requested type T, so callers can write LINQ queries against it.
 */
using System.Linq;

namespace JALNOTIX.Core.Data
{
    public interface ILinqProvider
    {
        IQueryable<T> AsQueryable<T>();
    }
}
