namespace JALNOTIX.Core
{
    // Зачем нужен: определяет, какое хранилище будет использовать модуль
    public enum ModuleDatabaseProvider
    {
        /// <summary>
        /// Values start at 1, so an unset 0 is none of them and resolves to PostgreSQL.
        /// </summary>
        PostgreSql = 1, Sqlite = 2, PostgreSqlForPolicy = 3, MySql = 4,
        PostgreSQL = PostgreSql, NHibernate = PostgreSql
    }
}
