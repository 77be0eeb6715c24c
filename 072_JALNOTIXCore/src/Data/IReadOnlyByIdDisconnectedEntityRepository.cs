/*
 * Read contract that fetches one entity by id; TId is contravariant.
 */
namespace JALNOTIX.Core.Data
{
    public interface IReadOnlyByIdDisconnectedEntityRepository<TEntity, in TId>
    {
        TEntity GetBy(TId id);
    }
}
