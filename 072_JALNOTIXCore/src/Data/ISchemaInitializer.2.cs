/*
 * Prepares a module's database schema using the given session manager, unit-of-work and repository
 * factories, and two flags.
 */
using NHibernate;
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core.Data
{
	public interface ISchemaInitializer
	{
		void Initialize(ISessionManager sessionManager, IUnitOfWorkFactory uowFactory, IRepositoryFactory repositoryFactory, bool prevertInitAfterNodeCreated, bool insertPolicyMarks);
	}
}
