/*
 * Contract for fetching one detached entity by its identifier.
 */
namespace JALNOTIX.Core.Data
{
	public interface IReadOnlyByIdDisconnectedEntityRepository<TEntity, TId>
	{
		TEntity GetBy(TId id);
	}
}
