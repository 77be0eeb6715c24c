/*
 * A session manager hands out an NHibernate ISession and releases it; a provider exposes one such
 * manager.
 */
using NHibernate;

namespace JALNOTIX.Core.Data.NHibernate {
    public interface ISessionManager {

        ISession Get();

        void Release();
    }

    public interface ISessionManagerProvider {
        ISessionManager GetSessionManager();
    }
}
