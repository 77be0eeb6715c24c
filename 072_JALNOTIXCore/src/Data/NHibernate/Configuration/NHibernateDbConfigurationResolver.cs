/*
 * Maps a ModuleDatabaseProvider value to its NHibernate configuration and passes showSql through
 * to it.
 */
using JALNOTIX.Core.Data.NHibernate.Configuration.PostgreSql;
using JALNOTIX.Core.Data.NHibernate.Configuration.SQLite;

namespace JALNOTIX.Core.Data.NHibernate.Configuration
{
    public static class NHibernateDbConfigurationResolver
    {
        #region Методы

        public static NHibernateDbConfiguration ResolveBy(bool showSql, ModuleDatabaseProvider moduleDatabaseProvider)
        {
            switch (moduleDatabaseProvider)
            {
                case ModuleDatabaseProvider.PostgreSql:
                // PostgreSqlForPolicy reuses the PostgreSQL configuration; the PostgreSQL and
                // NHibernate aliases equal PostgreSql and also land on this case.
                case ModuleDatabaseProvider.PostgreSqlForPolicy:
                    return new PostgreSqlNHibernateDbConfiguration(showSql);
                case ModuleDatabaseProvider.Sqlite:
                    return new SQLiteNHibernateDbConfiguration(showSql);
                // Any other value falls back to PostgreSQL instead of throwing, including MySql
                // (4) and undefined values such as (ModuleDatabaseProvider)99.
                default:
                    return new PostgreSqlNHibernateDbConfiguration(showSql);
            }
        }

        #endregion
    }
}
