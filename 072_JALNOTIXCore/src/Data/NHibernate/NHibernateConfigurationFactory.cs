/*
 * Builds a FluentConfiguration from a creation context. The database comes from the context's
 * database configuration and the connection string, mappings come from ConfigureMapping, and the
 * session context and proxy factory are given by assembly-qualified name. Subclasses change
 * mapping or conventions by overriding the two virtual hooks.
 */
using FluentNHibernate.Cfg;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions;
using FluentNHibernate.Conventions.Helpers;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class NHibernateConfigurationFactory
    {
        protected virtual void ConfigureMapping(NHibernateConfigurationCreateContext ctx, MappingConfiguration mapping)
        {
            mapping.FluentMappings
                .AddFromAssembly(ctx.Assembly)
                .Conventions.Setup(ctx.DbConfiguration.SetupSpecificConventions)
                .Conventions.Setup(SetConventions);
        }

        protected virtual void SetConventions(IConventionFinder conventions)
        {
            // Makes every mapping lazy by default.
            conventions.Add<IHibernateMappingConvention>(DefaultLazy.Always());
        }

        public virtual FluentConfiguration CreateConfiguration(NHibernateConfigurationCreateContext ctx, 
            IConnectionStringProvider connectioStringProvider)
        {
            return Fluently.Configure()
                .Database(() => ctx.DbConfiguration.CreatePersistenceConfigurer(connectioStringProvider.ConnectionString))
                .Mappings(m => { ConfigureMapping(ctx, m); })
                .CurrentSessionContext(ctx.SessionContext.AssemblyQualifiedName)
                .ProxyFactoryFactory(ctx.ProxyFactoryFactory.AssemblyQualifiedName);
        }
    }
}
