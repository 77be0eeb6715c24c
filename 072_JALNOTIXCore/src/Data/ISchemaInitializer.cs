/*
 * Schema setup hook with one method for before and one for after node creation. Only the before
 * phase receives a default locale. Both phases receive a session manager and the unit-of-work and
 * repository factories.
 */
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core.Data
{
    public interface ISchemaInitializer
    {
        void InitializeBeforeNodeCreated(NodeData node, string defaultLocale, ISessionManager sessionManager, IUnitOfWorkFactory uowFactory, IRepositoryFactory repositoryFactory);
        void InitializeAfterNodeCreated(NodeData node, ISessionManager sessionManager, IUnitOfWorkFactory uowFactory, IRepositoryFactory repositoryFactory);
    }
}
