/*
 * Provides a module's database services: a configuration factory created lazily, and a session
 * manager per HTTP request or a new one outside a request. It also supplies repository and
 * unit-of-work factories, plus the creation context that carries plugins, the debug flag and the
 * database provider into configuration.
 */
using NHibernate.Context;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.Entities;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Web;

namespace Calvanex.Core.Data
{
    /// <summary>
    /// Base class for a session manager context.
    /// </summary>
    public class CalvanexModuleDatabaseContext : JALNOTIX.Core.Data.ModuleDatabaseContextBase
    {
        /// <summary>
        /// Key in HttpContext.Items, which lives for one request, so each request holds its own
        /// session manager.
        /// </summary>
        private const string SessionManagerKey = "CalvanexModuleDatabaseContext::ISessionManager";
        private IModuleContext _moduleContext;
        private IModulePluginsContext _pluginsContext;
        private Lazy<NHibernateConfigurationFactory> _configFactory;
        public CalvanexModuleDatabaseContext(IModuleContext moduleContext, IModulePluginsContext pluginsContext)
            : base(moduleContext)
        {
            _moduleContext = moduleContext;
            _pluginsContext = pluginsContext;
            // Built on the first GetConfigurationFactory call and reused afterwards. Lazy's
            // default mode makes that first creation thread-safe.
            _configFactory = new Lazy<NHibernateConfigurationFactory>(CreateConfigurationFactory);
        }

        /// <summary>
        /// Override point for the factory. The default maps plugin assemblies as well as the
        /// module's own assembly.
        /// </summary>
        protected virtual NHibernateConfigurationFactory CreateConfigurationFactory()
        {
            return new CalvanexConfigurationFactory();
        }
        
        public override NHibernateConfigurationFactory GetConfigurationFactory()
        {
            return _configFactory.Value;
        }

        public override ISessionManager GetSessionManager()
        {
            // Outside a request, each call returns a new DefaultSessionManager, so a caller that
            // needs one manager must keep the instance.
            if (HttpContext.Current == null)
                return new DefaultSessionManager(this);
            else lock (HttpContext.Current.Items.SyncRoot)
                {
                    // Locking the Items store makes the lookup and the insert one step, so
                    // concurrent callers within the same request get the same manager.
                    object sessionManager = HttpContext.Current.Items[SessionManagerKey];
                    if (sessionManager == null)
                    {
                        sessionManager = new WebSessionManager(this);
                        HttpContext.Current.Items[SessionManagerKey] = sessionManager;
                    }
                    return (ISessionManager)sessionManager;
                }
        }

        public override IRepositoryFactory CreateRepositoryFactory(ISessionManagerProvider sessionManagerProvider)
        {
            return new PermanentRepositoryFactory(sessionManagerProvider);
        }

        public override IUnitOfWorkFactory CreateUnitOfWorkFactory(ISessionManagerProvider sessionManagerProvider)
        {
            return new NHibernateUnitOfWorkFactory(sessionManagerProvider);
        }

        public override NHibernateConfigurationCreateContext CreateConfigurationCreateContext()
        {
            bool debug = _moduleContext.Flags.HasFlag(ModuleLoadFlags.Debug);
            CalvanexConfigurationCreateContext context = new CalvanexConfigurationCreateContext(
                _pluginsContext, _moduleContext.Assembly, debug, _moduleContext.DatabaseProvider);
            // Unless the module is loaded with the Local flag, sessions are bound through
            // NHibernate's WebSessionContext, which ties the current session to the HTTP context.
            if (!_moduleContext.Flags.HasFlag(ModuleLoadFlags.Local))
                context.SessionContext = typeof(WebSessionContext);
            return context;
        }
    }
}
