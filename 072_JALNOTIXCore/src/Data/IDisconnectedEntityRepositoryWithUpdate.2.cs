/*
 * Contract for repositories that update one or more detached entities in a single call.
 */
namespace JALNOTIX.Core.Data
{
	public interface IDisconnectedEntityRepositoryWithUpdate<TEntity>
	{
		void Update(params TEntity[] entities);
	}
}
