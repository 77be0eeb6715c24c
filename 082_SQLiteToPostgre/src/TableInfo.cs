/*
 * Holds one table's SQLite name, PostgreSQL name and column list.
 */
namespace SQLiteToPostgre
{
    public class TableInfo
    {
        public string TableName { get; set; }
        public string PgTableName { get; set; }
        public string ColumnsAsString { get; set; }
    }
}
