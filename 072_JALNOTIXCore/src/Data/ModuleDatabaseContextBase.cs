/*
 * Holds one module's NHibernate setup and builds each piece on first use. The configuration comes
 * from the subclass's configuration factory, given a create context and a connection string
 * provider for the module's node. The session factory is built from that configuration. The
 * subclass creates the unit-of-work and repository factories, passing this object as their session
 * manager provider. Each Lazy uses the default thread-safe mode, so every piece is built at most
 * once, and a builder that throws caches that exception for later calls. The connection string
 * provider factory is chosen from the module's database provider unless one is set first.
 */
using JALNOTIX.Core.Data.NHibernate;
using NHibernate.Cfg;

using System;

namespace JALNOTIX.Core.Data
{
    public abstract class ModuleDatabaseContextBase : IModuleDatabaseContext, ISessionManagerProvider
    {
        /// <summary>
        /// Supplies the node name, database provider, assembly and load flags that the lazy
        /// builders read.
        /// </summary>
        private IModuleContext _moduleContext;

        private Lazy<Configuration> _configuration;
        private Lazy<global::NHibernate.ISessionFactory> _sessionFactory;
        private Lazy<IUnitOfWorkFactory> _uowFactory;
        private Lazy<IRepositoryFactory> _repoFactory;

        private IConnectionStringProviderFactory _connectionStringProviderFactory;

        protected ModuleDatabaseContextBase(IModuleContext moduleContext)
        {
            _moduleContext = moduleContext;

            _configuration = new Lazy<Configuration>(
                () =>
                    GetConfigurationFactory()
                        .CreateConfiguration(
                            CreateConfigurationCreateContext(),
                            ConnectionStringProviderFactory.CreateProvider(_moduleContext.NodeData.Name)
                        )
                        .BuildConfiguration());

            // Calls GetConfiguration, so the first session factory request also builds the
            // configuration.
            _sessionFactory = new Lazy<global::NHibernate.ISessionFactory>(() => GetConfiguration().BuildSessionFactory());
            _uowFactory = new Lazy<IUnitOfWorkFactory>(() => CreateUnitOfWorkFactory(this));
            _repoFactory = new Lazy<IRepositoryFactory>(() => CreateRepositoryFactory(this));
        }

        /// <summary>
        /// Set-once property: a value must be assigned before the first read. The getter stores its
        /// own choice through the setter, so any assignment after that throws.
        /// </summary>
        public IConnectionStringProviderFactory ConnectionStringProviderFactory
        {
            get
            {
                // For a provider other than the three handled here, the field stays null and the
                // getter returns null.
                if (_connectionStringProviderFactory == null)
                    if (_moduleContext.DatabaseProvider == ModuleDatabaseProvider.PostgreSql)
                        ConnectionStringProviderFactory = new PostgreSqlConnectionStringProviderFactory(_moduleContext.Name);
                    else if(_moduleContext.DatabaseProvider == ModuleDatabaseProvider.PostgreSqlForPolicy)
                        ConnectionStringProviderFactory = new PostgreSqlConnectionStringForPolicyProviderFactory(_moduleContext.Name);
                    else if (_moduleContext.DatabaseProvider == ModuleDatabaseProvider.Sqlite)
                        ConnectionStringProviderFactory = new SqliteConnectionStringProviderFactory(_moduleContext.Name);

                return _connectionStringProviderFactory;
            }
            set
            {
                if (value == null)
                    throw new InvalidOperationException("ConnectionStringProviderFactory can't be set to null");
                if (_connectionStringProviderFactory != null)
                    throw new InvalidOperationException("ConnectionStringProviderFactory already has value");
                _connectionStringProviderFactory = value;
            }
        }

        public global::NHibernate.ISessionFactory GetSessionFactory()
        {
            return _sessionFactory.Value;
        }

        public IRepositoryFactory RepositoryFactory => _repoFactory.Value;

        public IUnitOfWorkFactory UnitOfWorkFactory => _uowFactory.Value;

        /// <summary>
        /// Returns no schema initializer by default; subclasses override this to supply one.
        /// </summary>
        public virtual ISchemaInitializer GetSchemaInitializer()
        {
            return null;
        }

        public Configuration GetConfiguration()
        {
            return _configuration.Value;
        }

        public virtual NHibernateConfigurationCreateContext CreateConfigurationCreateContext()
        {
            // Debug mode comes from the module's load flags and goes into the NHibernate create
            // context along with the module assembly and provider.
            bool inDebugMode = _moduleContext.Flags.HasFlag(ModuleLoadFlags.LoadInDebugMode);
            return new NHibernateConfigurationCreateContext(_moduleContext.Assembly, inDebugMode, _moduleContext.DatabaseProvider);
        }

        public abstract IRepositoryFactory CreateRepositoryFactory(ISessionManagerProvider sessionManager);

        public abstract IUnitOfWorkFactory CreateUnitOfWorkFactory(ISessionManagerProvider sessionManager);

        public abstract NHibernateConfigurationFactory GetConfigurationFactory();

        public abstract ISessionManager GetSessionManager();
    }
}
