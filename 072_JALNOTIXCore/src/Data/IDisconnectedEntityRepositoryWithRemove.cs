/*
 * Remove contract that accepts any number of entities in one params call and is contravariant in
 * TEntity.
 */
namespace JALNOTIX.Core.Data
{
    public interface IDisconnectedEntityRepositoryWithRemove<in TEntity>
    {
        void Remove(params TEntity[] entities);
    }
}
