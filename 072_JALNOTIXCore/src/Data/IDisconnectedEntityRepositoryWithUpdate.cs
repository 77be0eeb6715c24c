/*
 * Update contract that accepts any number of entities in one params call and is contravariant in
 * TEntity.
 */
namespace JALNOTIX.Core.Data
{
    public interface IDisconnectedEntityRepositoryWithUpdate<in TEntity>
    {
        void Update(params TEntity[] entities);
    }
}
