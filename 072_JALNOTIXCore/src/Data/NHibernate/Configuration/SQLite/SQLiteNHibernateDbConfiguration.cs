/*
 * SQLite version of NHibernateDbConfiguration. It starts from FluentNHibernate's standard SQLite
 * configuration and registers SQLite-specific table and many-to-many naming conventions.
 */
using System;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions;
using NHibernate.Connection;
using NHibernate.Dialect;
using JALNOTIX.Core.Data.NHibernate.Conventions;

namespace JALNOTIX.Core.Data.NHibernate.Configuration.SQLite
{
    public class SQLiteNHibernateDbConfiguration : NHibernateDbConfiguration
    {
        #region Конструкторы

        public SQLiteNHibernateDbConfiguration(bool showSql)
        {
            ShowSql = showSql;
        }

        #endregion

        #region Методы

        public override IPersistenceConfigurer CreatePersistenceConfigurer(string connectionString)
        {
            var cfgDb = SQLiteConfiguration.Standard.ConnectionString(connectionString);
            if (ShowSql)
                cfgDb.ShowSql();

            // Same chain as the PostgreSQL configuration: provider, driver and dialect are set by
            // assembly-qualified name, and true and false are substituted by 1 and 0.
            return cfgDb
                .Provider(ConnectionProvider.AssemblyQualifiedName)
                .Driver(Driver.AssemblyQualifiedName)
                .Dialect(Dialect.AssemblyQualifiedName)
                .QuerySubstitutions("true=1;false=0")
                .UseReflectionOptimizer();
        }

        /// <summary>
        /// No string-length convention is registered here, unlike the PostgreSQL configuration.
        /// </summary>
        public override void SetupSpecificConventions(IConventionFinder conventions)
        {
            conventions.Add<SqliteTableNameConvention>();
            conventions.Add<SqliteManyToManyNamingConvention>();
        }

        #endregion

        #region Свойства

        protected override Type ConnectionProvider => typeof(DriverConnectionProvider);
        /// <summary>
        /// DefaultDriver is used here, whereas PostgreSQL names the Npgsql driver.
        /// </summary>
        protected override Type Driver => typeof(DefaultDriver);
        protected override Type Dialect => typeof(SQLiteDialect);

        #endregion
    }
}
