/*
 * Contract for repositories that remove one or more detached entities in a single call.
 */
namespace JALNOTIX.Core.Data
{
	public interface IDisconnectedEntityRepositoryWithRemove<TEntity>
	{
		void Remove(params TEntity[] entities);
	}
}
