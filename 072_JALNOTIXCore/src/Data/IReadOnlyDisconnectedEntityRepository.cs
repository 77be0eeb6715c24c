/*
 * Read contract that returns all entities and takes an untyped params array.
 */
using System.Collections.Generic;

namespace JALNOTIX.Core.Data
{
    public interface IReadOnlyDisconnectedEntityRepository<TEntity>
    {
        ICollection<TEntity> GetAll(params object[] @params);
    }
}
