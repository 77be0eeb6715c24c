// Part of the ServiceStack.OrmLite v3 stand-in, written for this back end from its callers: the
// SQL text helpers the extension methods share (SELECT of a model, commands and parameters), and
// the string extensions SqlFormat / Params, which put values into SQL as quoted literals.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ServiceStack.OrmLite
{
    internal static class OrmLiteSql
    {
        private static readonly Regex FullStatement = new Regex(@"^\s*\(?\s*(SELECT|WITH)\b", RegexOptions.IgnoreCase);
        private static readonly Regex StartsWithClause = new Regex(@"^\s*(ORDER\s+BY|LIMIT|OFFSET|GROUP\s+BY)\b", RegexOptions.IgnoreCase);

        private static IOrmLiteDialectProvider Dialect
        {
            get { return OrmLiteConfig.DialectProvider; }
        }

        public static string QuotedTable(Type modelType)
        {
            return Dialect.GetQuotedTableName(ModelDefinition.For(modelType).ModelName);
        }

        public static string QuotedColumn(FieldDefinition field)
        {
            return Dialect.GetQuotedColumnName(field.FieldName);
        }

        public static bool IsFullStatement(string sql)
        {
            return sql != null && FullStatement.IsMatch(sql);
        }

        /// <summary>A full SELECT stays; otherwise SELECT of all T's columns from T's table WHERE sql.</summary>
        public static string ToSelectStatement(Type modelType, string sql)
        {
            if (IsFullStatement(sql))
                return sql;
            ModelDefinition modelDef = ModelDefinition.For(modelType);
            string select = "SELECT " + string.Join(", ", modelDef.Fields.Select(QuotedColumn)) + " FROM " + QuotedTable(modelType);
            if (string.IsNullOrWhiteSpace(sql))
                return select;
            return select + (StartsWithClause.IsMatch(sql) ? " " : " WHERE ") + sql;
        }

        public static IDbCommand CreateCommand(IDbConnection db, string sql)
        {
            IDbCommand cmd = Transactions.CreateCommand(db);
            cmd.CommandText = sql;
            return cmd;
        }

        public static void AddParam(IDbCommand cmd, string name, object dbValue)
        {
            IDbDataParameter parameter = cmd.CreateParameter();
            parameter.ParameterName = name;
            Dialect.SetParameter(parameter, dbValue);
            cmd.Parameters.Add(parameter);
        }

        public static void AddParams(IDbCommand cmd, IEnumerable<KeyValuePair<string, object>> dbValues)
        {
            foreach (var pair in dbValues)
                AddParam(cmd, pair.Key, pair.Value);
        }

        /// <summary>Parameters of raw SQL from an anonymous object or a dictionary.</summary>
        public static void AddParams(IDbCommand cmd, object anonType)
        {
            foreach (var pair in DbValues.GetParams(anonType))
                AddParam(cmd, "@" + pair.Key.TrimStart('@', ':'), DbValues.ToParamValue(pair.Value));
        }

        /// <summary>
        /// A "{0}" filter or statement whose values become parameters (a SqlInValues list becomes
        /// one parameter per item; null stays NULL).
        /// </summary>
        public static IDbCommand CreateFormatCommand(IDbConnection db, Type modelType, string sqlFilter, object[] filterParams, bool first)
        {
            var dbValues = new List<KeyValuePair<string, object>>();
            string sql = sqlFilter;
            if (filterParams != null && filterParams.Length > 0)
            {
                var placeholders = new object[filterParams.Length];
                for (int i = 0; i < filterParams.Length; i++)
                {
                    object value = filterParams[i];
                    var inValues = value as SqlInValues;
                    if (value == null)
                        placeholders[i] = "NULL";
                    else if (inValues != null)
                        placeholders[i] = inValues.Values.Count == 0 ? "NULL" : string.Join(",", inValues.Values.Select((v, j) => AddTo(dbValues, "@f" + i + "_" + j, v)));
                    else
                        placeholders[i] = AddTo(dbValues, "@f" + i, value);
                }
                // ServiceStack's Select and FirstOrDefault with a "{0}" filter put each value into
                // the SQL as a quoted literal through SqlFormat. Here each placeholder becomes a
                // parameter name instead, such as @f0, or @f2_0, @f2_1 for the items of a
                // SqlInValues at index 2. A placeholder written inside quotes, as in '{0}',
                // therefore leaves that name as text rather than the value.
                sql = string.Format(CultureInfo.InvariantCulture, sqlFilter, placeholders);
            }
            bool full = IsFullStatement(sql);
            sql = ToSelectStatement(modelType, sql);
            if (first && !full)
                sql += " LIMIT 1";
            IDbCommand cmd = CreateCommand(db, sql);
            AddParams(cmd, dbValues);
            return cmd;
        }

        private static string AddTo(List<KeyValuePair<string, object>> dbValues, string name, object value)
        {
            dbValues.Add(new KeyValuePair<string, object>(name, DbValues.ToDbValue(value)));
            return name;
        }

        public static List<T> ReadList<T>(IDbCommand cmd)
        {
            using (IDataReader reader = cmd.ExecuteReader())
                return reader.ConvertToList<T>();
        }
    }

    public static class OrmLiteUtilExtensions
    {
        /// <summary>string.Format with each value as an SQL literal of the dialect (SqlInValues as a list).</summary>
        public static string SqlFormat(this string sqlText, params object[] sqlParams)
        {
            IOrmLiteDialectProvider dialect = OrmLiteConfig.DialectProvider;
            object[] quoted = (sqlParams ?? new object[] { null })
                .Select(p => (object)dialect.GetQuotedValue(p, p == null ? typeof(object) : p.GetType()))
                .ToArray();
            return string.Format(CultureInfo.InvariantCulture, sqlText, quoted);
        }

        public static string Params(this string sqlText, params object[] paramValues)
        {
            return SqlFormat(sqlText, paramValues);
        }
    }
}
