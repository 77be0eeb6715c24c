/*
 * Sets up NHibernate for PostgreSQL, starting from the 8.2 preset with the given connection
 * string. It registers conventions for quoted lower-case table names, a length of 8000 for string
 * columns and names for many-to-many join tables. ShowSql, set at construction, turns on SQL
 * logging.
 */
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions;
using NHibernate.Connection;
using NHibernate.Dialect;
using NHibernate.Driver;
using JALNOTIX.Core.Data.NHibernate.Conventions;
using System;

namespace JALNOTIX.Core.Data.NHibernate.Configuration.PostgreSql
{
    public class PostgreSqlNHibernateDbConfiguration : NHibernateDbConfiguration
	{
        public PostgreSqlNHibernateDbConfiguration(bool showSql)
		{
			ShowSql = showSql;
		}

        public override IPersistenceConfigurer CreatePersistenceConfigurer(string connectionString)
		{
            var configurer = PostgreSQLConfiguration.PostgreSQL82.ConnectionString(connectionString);

			if (ShowSql) 
			{
				configurer.ShowSql();
			}

			// Provider, driver and dialect are taken from the overridable Type properties below,
			// so a subclass can swap them. In queries, true and false are substituted with 1 and
			// 0.
			return configurer
				.Provider(ConnectionProvider.AssemblyQualifiedName)
				.Driver(Driver.AssemblyQualifiedName)
				.Dialect(Dialect.AssemblyQualifiedName)
				.QuerySubstitutions("true=1;false=0")
				.UseReflectionOptimizer();
		}

		public override void SetupSpecificConventions(IConventionFinder conventions)
		{
			conventions.Add<DefaultTableNameConvention>();
			conventions.Add<StringColumnLengthConvention>();
			conventions.Add<DefaultManyToManyNamingConvention>();
		}

		protected override Type ConnectionProvider
		{
			get { return typeof(DriverConnectionProvider); }
		}

		protected override Type Driver
		{
			get { return typeof(NpgsqlDriver); }
		}

		protected override Type Dialect
		{
		    get { return typeof (PostgreSQL82Dialect); }
		}
	}
}
