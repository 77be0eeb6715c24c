namespace JALNOTIX.Core.Data
{
	public interface IRepositoryFactory
	{
		IRepository<TEntity, TId> CreateFor<TEntity, TId>() where TEntity : class, IEntity<TId>;
	}
}
