/*
 * Read contract that returns an entity collection for one typed parameter object.
 */
using System.Collections.Generic;

namespace JALNOTIX.Core.Data
{
    public interface IReadOnlyDisconnectedEntityRepositoryWithParams<TEntity, in TParams>
    {
        ICollection<TEntity> GetAll(TParams parameter);
    }
}
