/*
 * Holds the repository, unit-of-work and session factories for the local node.
 */
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace JALNOTIX.Core
{
    public class LocalNodeContext
    {
        public IRepositoryFactory RepositoryFactory { get; set; }

        public IUnitOfWorkFactory UnitOfWorkFactory { get; set; }

        public ISessionManager SessionManager { get; set; }
    }
}
