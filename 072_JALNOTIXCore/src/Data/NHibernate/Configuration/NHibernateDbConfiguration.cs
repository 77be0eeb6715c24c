/*
 * Base class for per-database NHibernate settings. Subclasses build a FluentNHibernate persistence
 * configurer from a connection string, register database-specific conventions, and name the
 * connection provider, driver and dialect types. ShowSql is protected and is set by subclass
 * constructors.
 */
using System;
using FluentNHibernate.Cfg.Db;
using FluentNHibernate.Conventions;

namespace JALNOTIX.Core.Data.NHibernate.Configuration
{
    public abstract class NHibernateDbConfiguration
    {
        #region Свойства

        protected virtual bool ShowSql { get; set; }

        #endregion

        #region Методы

        public abstract IPersistenceConfigurer CreatePersistenceConfigurer(string connectionString);
        public abstract void SetupSpecificConventions(IConventionFinder conventions);

        #endregion

        #region Свойства

        protected abstract Type ConnectionProvider { get; }
        protected abstract Type Driver { get; }
        protected abstract Type Dialect { get; }

        #endregion
    }
}
