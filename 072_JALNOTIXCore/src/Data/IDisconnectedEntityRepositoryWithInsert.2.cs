/*
 * Contract for repositories that insert one or more detached entities in a single call.
 */
namespace JALNOTIX.Core.Data
{
	public interface IDisconnectedEntityRepositoryWithInsert<TEntity>
	{
		void Insert(params TEntity[] entities);
	}
}
