/*
 * Contract that returns a single TEntity result built from a parameters object.
 */
namespace JALNOTIX.Core.Data
{
	public interface IReadOnlySyncEntityRepositoryWithParams<TEntity, TParams>
	{
		TEntity GetAll(TParams @params);
	}
}
