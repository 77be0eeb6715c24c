/*
 * Returns the NHibernate session bound in the factory's current session context, opening and
 * binding a new one when none is bound. Release unbinds and disposes that session. Which scope
 * holds the binding depends on the session context class configured on the factory.
 */
using NHibernate.Context;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class DefaultSessionManager : ISessionManager
    {
        private global::NHibernate.ISessionFactory _sessionFactory;

        public DefaultSessionManager(IModuleDatabaseContext databaseContext)
            : this(databaseContext.GetSessionFactory())
        {
        }

        public DefaultSessionManager(global::NHibernate.ISessionFactory sessionFactory)
        {
            _sessionFactory = sessionFactory;
        }

        public global::NHibernate.ISession Get()
        {
            global::NHibernate.ISession session = null;
            if (CurrentSessionContext.HasBind(_sessionFactory))
            {
                session = _sessionFactory.GetCurrentSession();
                if (session == null)
                {
                    // A binding that yields no session is removed before a new session is opened
                    // and bound in its place.
                    CurrentSessionContext.Unbind(_sessionFactory);
                }
            }
            if (session == null)
            {
                session = _sessionFactory.OpenSession();
                CurrentSessionContext.Bind(session);
            }

            return session;
        }

        public virtual void Release()
        {
            if (CurrentSessionContext.HasBind(_sessionFactory))
            {
                try
                {
                    // Errors from unbinding or disposing are swallowed, so Release does not throw.
                    CurrentSessionContext.Unbind(_sessionFactory).Dispose();
                }
                catch { }
            }
        }
    }
}
