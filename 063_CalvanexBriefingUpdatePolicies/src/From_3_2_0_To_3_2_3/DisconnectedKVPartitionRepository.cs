/*
 * Reads and inserts rows of the core configuration setting table as key/value/type triples. GetAll
 * has SQL join Id, Value and Type with '#*#' and map NULLs to 'empty'. The C# mapping turns
 * 'empty' back into null and exposes the Id column as KVPartition.Key. Insert issues one INSERT
 * per entity and quotes text through the two private helpers, so single quotes are doubled and
 * null Value or Type becomes SQL NULL.
 */
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Briefing.UpdatePolicies.From_3_2_0_To_3_2_3
{
    internal class DisconnectedKVPartitionRepository : BaseDisconnectedEntityRepository<KVPartition>, IReadOnlyDisconnectedEntityRepository<KVPartition>, IDisconnectedEntityRepositoryWithInsert<KVPartition>
    {
        public DisconnectedKVPartitionRepository(INativeDbConnection nativeDbConnection) 
            : base(nativeDbConnection, "Calvanex_Core__Calvanex_Configuration_Setting")
        {
        }

        /// <summary>
        /// The whole table is returned; callers filter in memory, as the 3.2.0 to 3.2.3 policy does
        /// when it looks for its applied marker.
        /// </summary>
        public ICollection<KVPartition> GetAll(params object[] @params)
        {
            var sql = $@"
SELECT (
    Id || '#*#' || 
    ifnull(Value, 'empty') || '#*#' ||
    ifnull(Type, 'empty')
) AS Value 
FROM {_table};
";
            return _nativeDbConnection.GetList(sql).Select(e =>
            {
                var properties = BaseDisconnectedEntityRepository<KVPartition>.SplitEntityOnProperties(e);

                return new KVPartition
                {
                    Key = properties[0],
                    Value = (properties[1] != "empty") ? properties[1] : null,
                    Type = (properties[2] != "empty") ? properties[2] : null
                };
            }).ToList();
        }

        public void Insert(params KVPartition[] entities)
        {
            foreach (var e in entities)
            {
                // Inserts run one statement at a time rather than through ExecuteWithBatch. Key is
                // always wrapped in quotes, so a null Key becomes an empty-string Id rather than
                // NULL.
                _nativeDbConnection.ExecuteUpdate($"INSERT INTO {_table} (Id, Value, Type) VALUES ('{EscapeSqlString(e.Key)}', {ToSqlLiteral(e.Value)}, {ToSqlLiteral(e.Type)});");
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a SQL string literal, e.g. O'Neil
        /// becomes O''Neil; null passes through as null.
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Produces a complete literal: null gives the bare keyword NULL, and "True" gives 'True'
        /// with quotes.
        /// </summary>
        private static string ToSqlLiteral(string value)
        {
            return value == null ? "NULL" : $"'{EscapeSqlString(value)}'";
        }
    }
}
