/*
 * Sets up NHibernate for SQLite with the given connection string, following the same steps as the
 * PostgreSQL setup. It uses the default driver, the SQLite dialect, and conventions that build
 * table names from assembly names and full type names. ShowSql, set at construction, turns on SQL
 * logging.
 */
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions;
using NHibernate.Connection;
using NHibernate.Driver;
using NHibernate.Dialect;
using JALNOTIX.Core.Data.NHibernate.Conventions;
using System;

namespace JALNOTIX.Core.Data.NHibernate.Configuration.SQLite
{
	public class SQLiteNHibernateDbConfiguration : NHibernateDbConfiguration
	{
		public SQLiteNHibernateDbConfiguration(bool showSql)
		{
			ShowSql = showSql;
		}

        public override IPersistenceConfigurer CreatePersistenceConfigurer(string connectionString)
		{
            var configurer = SQLiteConfiguration.Standard.ConnectionString(connectionString);

			if (ShowSql)
			{
				configurer.ShowSql();
			}

				// Provider, driver and dialect come from the Type properties below, and true and
				// false in queries are replaced by 1 and 0.
				return configurer
					.Provider(ConnectionProvider.AssemblyQualifiedName)
					.Driver(Driver.AssemblyQualifiedName)
					.Dialect(Dialect.AssemblyQualifiedName)
					.QuerySubstitutions("true=1;false=0")
					.UseReflectionOptimizer();
				}
				
		public override void SetupSpecificConventions(IConventionFinder conventions)
		{
            conventions.Add<SqliteTableNameConvention>();
            conventions.Add<SqliteManyToManyNamingConvention>();
		}

		protected override Type ConnectionProvider
		{
			get { return typeof(DriverConnectionProvider); }
		}

		protected override Type Driver
		{
			get { return typeof(DefaultDriver); }
		}

		protected override Type Dialect
		{
			get { return typeof(SQLiteDialect); }
		}
	}
}
