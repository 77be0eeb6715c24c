// Part of the ServiceStack.OrmLite v3 stand-in, written for this back end from its callers: the
// reading extension methods on IDbConnection. Raw SQL takes @name parameters from an anonymous
// object or a Dictionary<string, object>; SQL that does not start with SELECT/WITH is a WHERE
// fragment of T's table. "{0}" filters take their values as parameters. Rows map to T by column
// name (ignoring case; [Ignore]d properties too, as they are no column of the table but may be a
// raw query's result); a scalar T reads the first column.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;

namespace ServiceStack.OrmLite
{
    public static class OrmLiteReadExtensions
    {
        public static List<T> Query<T>(this IDbConnection db, string sql)
        {
            return Query<T>(db, sql, (object)null);
        }

        public static List<T> Query<T>(this IDbConnection db, string sql, object anonType)
        {
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, OrmLiteSql.ToSelectStatement(typeof(T), sql)))
            {
                OrmLiteSql.AddParams(cmd, anonType);
                return OrmLiteSql.ReadList<T>(cmd);
            }
        }

        public static List<T> Query<T>(this IDbConnection db, string sql, Dictionary<string, object> dict)
        {
            return Query<T>(db, sql, (object)dict);
        }

        /// <summary>Reads rows one by one while the caller enumerates (the connection must stay open).</summary>
        public static IEnumerable<T> QueryEach<T>(this IDbConnection db, string sql, object anonType)
        {
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, OrmLiteSql.ToSelectStatement(typeof(T), sql)))
            {
                OrmLiteSql.AddParams(cmd, anonType);
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    var map = new RowMapper(typeof(T), reader);
                    while (reader.Read())
                        yield return (T)map.Read(reader);
                }
            }
        }

        public static T QueryScalar<T>(this IDbConnection db, string sql, object anonType)
        {
            return SqlScalar<T>(db, sql, anonType);
        }

        public static T SqlScalar<T>(this IDbConnection db, string sql, object anonType)
        {
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, sql))
            {
                OrmLiteSql.AddParams(cmd, anonType);
                return (T)DbValues.FromDbValue(cmd.ExecuteScalar(), typeof(T));
            }
        }

        public static List<T> SqlList<T>(this IDbConnection db, string sql, object anonType)
        {
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, sql))
            {
                OrmLiteSql.AddParams(cmd, anonType);
                return OrmLiteSql.ReadList<T>(cmd);
            }
        }

        public static List<T> Select<T>(this IDbConnection db)
        {
            return Select<T>(db, (string)null);
        }

        public static List<T> Select<T>(this IDbConnection db, Expression<Func<T, bool>> predicate)
        {
            var visitor = new SqlExpressionVisitor<T>();
            string where = visitor.ToCondition(predicate);
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, OrmLiteSql.ToSelectStatement(typeof(T), where)))
            {
                OrmLiteSql.AddParams(cmd, visitor.Params);
                return OrmLiteSql.ReadList<T>(cmd);
            }
        }

        public static List<T> SelectParam<T>(this IDbConnection db, Expression<Func<T, bool>> predicate)
        {
            return Select(db, predicate);
        }

        /// <summary>A WHERE fragment or a full SELECT with {0}, {1}… placeholders for the values.</summary>
        public static List<T> Select<T>(this IDbConnection db, string sqlFilter, params object[] filterParams)
        {
            using (IDbCommand cmd = OrmLiteSql.CreateFormatCommand(db, typeof(T), sqlFilter, filterParams, false))
                return OrmLiteSql.ReadList<T>(cmd);
        }

        public static T FirstOrDefault<T>(this IDbConnection db, Expression<Func<T, bool>> predicate)
        {
            var visitor = new SqlExpressionVisitor<T>();
            string where = visitor.ToCondition(predicate);
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, OrmLiteSql.ToSelectStatement(typeof(T), where) + " LIMIT 1"))
            {
                OrmLiteSql.AddParams(cmd, visitor.Params);
                return OrmLiteSql.ReadList<T>(cmd).FirstOrDefault();
            }
        }

        public static T FirstOrDefault<T>(this IDbConnection db, string sqlFilter, params object[] filterParams)
        {
            using (IDbCommand cmd = OrmLiteSql.CreateFormatCommand(db, typeof(T), sqlFilter, filterParams, true))
                return OrmLiteSql.ReadList<T>(cmd).FirstOrDefault();
        }

        /// <summary>The row with this primary key value, or null.</summary>
        public static T GetById<T>(this IDbConnection db, object idValue)
        {
            // This returns the result of GetByIdOrDefault, so a key with no row gives default
            // (null for a class); ServiceStack's GetById throws when no row is found, and only
            // GetByIdOrDefault returns null.
            return GetByIdOrDefault<T>(db, idValue);
        }

        public static T GetByIdOrDefault<T>(this IDbConnection db, object idValue)
        {
            ModelDefinition modelDef = ModelDefinition.For(typeof(T));
            string where = OrmLiteConfig.DialectProvider.GetQuotedColumnName(modelDef.PrimaryKey.FieldName) + " = @id";
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, OrmLiteSql.ToSelectStatement(typeof(T), where) + " LIMIT 1"))
            {
                OrmLiteSql.AddParam(cmd, "@id", DbValues.ToDbValue(idValue));
                return OrmLiteSql.ReadList<T>(cmd).FirstOrDefault();
            }
        }

        public static long Count<T>(this IDbConnection db, Expression<Func<T, bool>> predicate)
        {
            var visitor = new SqlExpressionVisitor<T>();
            string where = visitor.ToCondition(predicate);
            string sql = "SELECT COUNT(*) FROM " + OrmLiteSql.QuotedTable(typeof(T)) + " WHERE " + where;
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, sql))
            {
                OrmLiteSql.AddParams(cmd, visitor.Params);
                return Convert.ToInt64(cmd.ExecuteScalar());
            }
        }

        public static long GetLastInsertId(this IDbConnection db)
        {
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, OrmLiteConfig.DialectProvider.LastInsertIdSql))
                return Convert.ToInt64(cmd.ExecuteScalar());
        }

        public static List<T> ConvertToList<T>(this IDataReader reader)
        {
            var list = new List<T>();
            var map = new RowMapper(typeof(T), reader);
            while (reader.Read())
                list.Add((T)map.Read(reader));
            return list;
        }
    }

    /// <summary>Reads rows of one result set into objects of one type.</summary>
    internal class RowMapper
    {
        private readonly Type _type;
        private readonly FieldDefinition[] _fieldsByColumn;

        public RowMapper(Type type, IDataReader reader)
        {
            _type = type;
            if (DbValues.IsScalar(type))
                return;
            ModelDefinition modelDef = ModelDefinition.For(type);
            _fieldsByColumn = new FieldDefinition[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
                _fieldsByColumn[i] = modelDef.GetResultFieldByName(reader.GetName(i));
        }

        public object Read(IDataReader reader)
        {
            if (_fieldsByColumn == null)
                return DbValues.FromDbValue(reader.GetValue(0), _type);
            object row = Activator.CreateInstance(_type, true);
            for (int i = 0; i < _fieldsByColumn.Length; i++)
            {
                if (_fieldsByColumn[i] != null)
                    _fieldsByColumn[i].SetValue(row, reader.GetValue(i));
            }
            return row;
        }
    }
}
