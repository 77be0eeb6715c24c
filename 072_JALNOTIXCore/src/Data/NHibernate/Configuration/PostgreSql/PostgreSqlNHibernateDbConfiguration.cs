/*
 * PostgreSQL version of NHibernateDbConfiguration. It builds a FluentNHibernate PostgreSQL 8.2
 * configurer and registers the table-name, string-length and many-to-many naming conventions.
 */
using System;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions;
using NHibernate.Connection;
using NHibernate.Dialect;
using NHibernate.Driver;
using JALNOTIX.Core.Data.NHibernate.Conventions;

namespace JALNOTIX.Core.Data.NHibernate.Configuration.PostgreSql
{
    public class PostgreSqlNHibernateDbConfiguration : NHibernateDbConfiguration
    {
        #region Конструкторы

        public PostgreSqlNHibernateDbConfiguration(bool showSql)
        {
            ShowSql = showSql;
        }

        #endregion

        #region Методы

        public override IPersistenceConfigurer CreatePersistenceConfigurer(string connectionString)
        {
            var cfgDb = FluentNHibernate.Cfg.Db.PostgreSQLConfiguration.PostgreSQL82.ConnectionString(connectionString);
            // Turns on SQL logging before the rest of the settings are chained.
            if (ShowSql)
                cfgDb.ShowSql();

            // The provider, driver and dialect are given as assembly-qualified type names read
            // from the overridden properties, so NHibernate loads them by name. The substitutions
            // make true and false in queries become 1 and 0.
            return cfgDb
                .Provider(ConnectionProvider.AssemblyQualifiedName)
                .Driver(Driver.AssemblyQualifiedName)
                .Dialect(Dialect.AssemblyQualifiedName)
                .QuerySubstitutions("true=1;false=0")
                .UseReflectionOptimizer();
        }

        /// <summary>
        /// Among the two configurations, only PostgreSQL registers StringColumnLengthConvention;
        /// the SQLite configuration does not.
        /// </summary>
        public override void SetupSpecificConventions(IConventionFinder conventions)
        {
            conventions.Add<DefaultTableNameConvention>();
            conventions.Add<StringColumnLengthConvention>();
            conventions.Add<DefaultManyToManyNamingConvention>();
        }

        #endregion

        #region Свойства

        protected override Type ConnectionProvider => typeof(DriverConnectionProvider);
        /// <summary>
        /// Npgsql driver, paired with the 8.2 dialect on the next line.
        /// </summary>
        protected override Type Driver => typeof(NpgsqlDriver);
        protected override Type Dialect => typeof(PostgreSQL82Dialect);

        #endregion
    }
}
