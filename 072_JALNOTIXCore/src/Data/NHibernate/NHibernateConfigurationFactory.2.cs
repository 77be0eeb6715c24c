/*
 * Builds a Fluent NHibernate configuration from a creation context. The database configurer gets
 * its connection string from the provider, and mappings come from ConfigureMapping. The current
 * session context and proxy factory are set by assembly-qualified type names. The base
 * ConfigureMapping loads fluent class maps from the context assembly and applies database-specific
 * conventions before SetConventions; subclasses override either step.
 */
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Helpers;
using NHibernate.Connection;
using NHibernate.Context;
using NHibernate;
using FluentNHibernate.Cfg;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class NHibernateConfigurationFactory
    {
        protected virtual void ConfigureMapping(NHibernateConfigurationCreateContext ctx, MappingConfiguration mapping)
        {
            mapping
                .FluentMappings
                    .AddFromAssembly(ctx.Assembly)
                    .Conventions.Setup(ctx.DbConfiguration.SetupSpecificConventions)
                    .Conventions.Setup(SetConventions);
        }

        protected virtual void SetConventions(IConventionFinder conventions)
        {
            // Every mapping in the assembly defaults to lazy loading.
            conventions.Add<IHibernateMappingConvention>(DefaultLazy.Always());
        }

        public virtual FluentConfiguration CreateConfiguration(NHibernateConfigurationCreateContext ctx, IConnectionStringProvider connectioStringProvider)
        {
            return
                Fluently.Configure()
                        .Database(() => ctx.DbConfiguration.CreatePersistenceConfigurer(connectioStringProvider.ConnectionString))
                        .Mappings(m => ConfigureMapping(ctx, m))
                        .CurrentSessionContext(ctx.SessionContext.AssemblyQualifiedName)
                        .ProxyFactoryFactory(ctx.ProxyFactoryFactory.AssemblyQualifiedName);
        }
    }
}
