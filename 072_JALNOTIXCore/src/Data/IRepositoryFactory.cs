/*
 * Creates a typed repository for any class entity that implements IEntity<TId>.
 */
namespace JALNOTIX.Core.Data
{
    public interface IRepositoryFactory
    {
        IRepository<TEntity, TId> CreateFor<TEntity, TId>() where TEntity : class, IEntity<TId>;
    }
}
