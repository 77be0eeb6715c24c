/*
 * Insert contract that accepts any number of entities in one params call and is contravariant in
 * TEntity.
 */
namespace JALNOTIX.Core.Data
{
    public interface IDisconnectedEntityRepositoryWithInsert<in TEntity>
    {
        void Insert(params TEntity[] entities);
    }
}
