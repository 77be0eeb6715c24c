/*
 * Bundles what building one module's NHibernate configuration needs: the module assembly, the
 * database provider and its provider-specific configuration, the session context type, and the
 * proxy factory and automapping types. The constructor defaults the session context to a
 * thread-static one. It then picks the database configuration from the debug flag and the
 * provider.
 */
using System;
using System.Reflection;
using NHibernate.Bytecode;
using NHibernate.Context;
using JALNOTIX.Core.Data.NHibernate.Configuration;
using NHibernate.Dialect;

namespace JALNOTIX.Core.Data.NHibernate
{
	public class NHibernateConfigurationCreateContext
	{
		private Type _sessionContext;

		public NHibernateConfigurationCreateContext(Assembly assembly, bool debugMode, ModuleDatabaseProvider moduleDatabaseProvider)
		{
			SessionContext = typeof(ThreadStaticSessionContext);

			Assembly = assembly;
			ModuleDatabaseProvider = moduleDatabaseProvider;

			// Runs after ModuleDatabaseProvider is assigned, because the resolver is given that
			// property's value.
			DbConfiguration = NHibernateDbConfigurationResolver.ResolveBy(debugMode, ModuleDatabaseProvider);
		}

		public virtual Assembly Assembly { get; private set; }
		public virtual ModuleDatabaseProvider ModuleDatabaseProvider { get; private set; }
		public virtual NHibernateDbConfiguration DbConfiguration { get; private set; }

		public Type SessionContext
		{
			get { return _sessionContext; }

			set
			{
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

		public virtual  Type AutoMappingConfiguration
		{
		    get { return typeof (Data.NHibernate.AutoMappingConfiguration); }
		}
	}
}
