/*
 * Carries the inputs for building one NHibernate configuration: the assembly holding entities and
 * mappings, the database provider and the database configuration resolved from it. It also names
 * the session context, proxy factory and automapping configuration types.
 * NHibernateConfigurationFactory reads these and passes the types on by assembly-qualified name.
 */
using System;
using System.Reflection;
using FluentNHibernate.Conventions;
using NHibernate.Bytecode;
using NHibernate.Context;
using JALNOTIX.Core.Data.NHibernate.Configuration;

namespace JALNOTIX.Core.Data.NHibernate
{
    public class NHibernateConfigurationCreateContext
    {
        private Type _sessionContext;
        
        public NHibernateConfigurationCreateContext(Assembly assembly, bool debugMode, 
            ModuleDatabaseProvider moduleDatabaseProvider)
        {
            SessionContext = typeof (ThreadStaticSessionContext);
            Assembly = assembly;
            ModuleDatabaseProvider = moduleDatabaseProvider;
            DbConfiguration = JALNOTIX.Core.Data.NHibernate.Configuration.NHibernateDbConfigurationResolver.ResolveBy(debugMode, ModuleDatabaseProvider);
        }

        public virtual Assembly Assembly { get; private set; }

        public virtual ModuleDatabaseProvider ModuleDatabaseProvider { get; private set; }
        
        public virtual NHibernateDbConfiguration DbConfiguration { get; private set; }

        /// <summary>
        /// not null, by default ThreadStaticSessionContext is used.
        /// </summary>
        public Type SessionContext
        {
            get { return _sessionContext; }
            set {
                // Null is refused because the configuration later reads its AssemblyQualifiedName.
                if (value == null)
                {
                    throw new InvalidOperationException("SessionContext can't be null");
                }
                _sessionContext = value; 
            }
        }

        public virtual Type ProxyFactoryFactory
        {
            get { return typeof (DefaultProxyFactoryFactory); }
        }

        public virtual Type AutoMappingConfiguration
        {
            // Created through Activator in AutoMappingConfigurationFactory, so an override must
            // name an IAutomappingConfiguration type with a parameterless constructor.
            get { return typeof(AutoMappingConfiguration); }
        }
    }
}
