/*
 * An OrmLite naming strategy that lowercases table and column names, so UpdateEvent maps to
 * updateevent.
 */
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    public class PostgreSqlOrmLiteLowercaseNamingStrategy : OrmLiteNamingStrategyBase
    {
        public override string GetTableName(string name)
        {
            return name.ToLower();
        }

        public override string GetColumnName(string name)
        {
            return name.ToLower();
        }
    }
}
