// Part of the ServiceStack.OrmLite v3 stand-in, written for this back end from its callers: the
// writing extension methods on IDbConnection (insert, update, delete, raw SQL, transactions, DDL).
// INSERT leaves out [AutoIncrement] columns (read back with GetLastInsertId); updates by
// predicate leave out the primary key; all values go as parameters.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace ServiceStack.OrmLite
{
    public static class OrmLiteWriteExtensions
    {
        private static IOrmLiteDialectProvider Dialect
        {
            get { return OrmLiteConfig.DialectProvider; }
        }

        public static int ExecuteSql(this IDbConnection db, string sql)
        {
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, sql))
                return cmd.ExecuteNonQuery();
        }

        public static IDbTransaction OpenTransaction(this IDbConnection db)
        {
            return Transactions.Begin(db, null);
        }

        public static IDbTransaction OpenTransaction(this IDbConnection db, IsolationLevel isolationLevel)
        {
            return Transactions.Begin(db, isolationLevel);
        }

        public static void Insert<T>(this IDbConnection db, params T[] objs)
        {
            InsertAll(db, objs);
        }

        public static void InsertParam<T>(this IDbConnection db, T obj)
        {
            InsertAll(db, new[] { obj });
        }

        public static void InsertAll<T>(this IDbConnection db, IEnumerable<T> objs)
        {
            ModelDefinition modelDef = ModelDefinition.For(typeof(T));
            List<FieldDefinition> fields = modelDef.Fields.Where(f => !f.AutoIncrement).ToList();
            foreach (T obj in objs)
                InsertFields(db, modelDef, fields, obj);
        }

        /// <summary>Inserts only the columns chosen with ev.Insert(e => new { e.A, e.B }).</summary>
        public static void InsertOnly<T>(this IDbConnection db, T obj, Func<SqlExpressionVisitor<T>, SqlExpressionVisitor<T>> onlyFields)
        {
            SqlExpressionVisitor<T> visitor = onlyFields(new SqlExpressionVisitor<T>());
            ModelDefinition modelDef = ModelDefinition.For(typeof(T));
            InsertFields(db, modelDef, visitor.InsertFields ?? modelDef.Fields.Where(f => !f.AutoIncrement).ToList(), obj);
        }

        private static void InsertFields(IDbConnection db, ModelDefinition modelDef, List<FieldDefinition> fields, object obj)
        {
            string sql = "INSERT INTO " + Dialect.GetQuotedTableName(modelDef.ModelName)
                + " (" + string.Join(", ", fields.Select(OrmLiteSql.QuotedColumn)) + ") VALUES ("
                + string.Join(", ", fields.Select((f, i) => "@i" + i)) + ")";
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, sql))
            {
                for (int i = 0; i < fields.Count; i++)
                    OrmLiteSql.AddParam(cmd, "@i" + i, DbValues.ToDbValue(fields[i].GetValue(obj)));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Updates every column of each object's row, found by its primary key.</summary>
        public static int Update<T>(this IDbConnection db, params T[] objs)
        {
            ModelDefinition modelDef = ModelDefinition.For(typeof(T));
            List<FieldDefinition> fields = modelDef.Fields.Where(f => !f.IsPrimaryKey && !f.AutoIncrement).ToList();
            int rows = 0;
            foreach (T obj in objs)
            {
                var where = new List<KeyValuePair<string, object>> { new KeyValuePair<string, object>("@id", DbValues.ToDbValue(modelDef.PrimaryKey.GetValue(obj))) };
                rows += UpdateFields(db, modelDef, fields.Select(f => Pair(f, f.GetValue(obj))), OrmLiteSql.QuotedColumn(modelDef.PrimaryKey) + " = @id", where);
            }
            return rows;
        }

        public static int UpdateParam<T>(this IDbConnection db, T obj)
        {
            return Update(db, obj);
        }

        /// <summary>Sets every column but the primary key from item on the rows matching where.</summary>
        public static int Update<T>(this IDbConnection db, T item, Expression<Func<T, bool>> where)
        {
            ModelDefinition modelDef = ModelDefinition.For(typeof(T));
            return UpdateWhere(db, modelDef.Fields.Where(f => !f.IsPrimaryKey && !f.AutoIncrement).Select(f => Pair(f, f.GetValue(item))), where);
        }

        /// <summary>Sets the columns named by updateOnly's properties (an anonymous object or another DTO).</summary>
        public static int Update<T>(this IDbConnection db, object updateOnly, Expression<Func<T, bool>> where)
        {
            ModelDefinition modelDef = ModelDefinition.For(typeof(T));
            var values = new List<KeyValuePair<FieldDefinition, object>>();
            foreach (PropertyInfo property in updateOnly.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(ServiceStack.DataAnnotations.IgnoreAttribute), true))
                    continue;
                var alias = (ServiceStack.DataAnnotations.AliasAttribute)property.GetCustomAttributes(typeof(ServiceStack.DataAnnotations.AliasAttribute), true).FirstOrDefault();
                FieldDefinition field = modelDef.GetFieldByName(alias != null ? alias.Name : property.Name) ?? modelDef.GetFieldByName(property.Name);
                if (field == null)
                    throw new ArgumentException(typeof(T).Name + " has no column for " + property.Name, "updateOnly");
                values.Add(Pair(field, property.GetValue(updateOnly, null)));
            }
            return UpdateWhere(db, values, where);
        }

        /// <summary>Sets the columns chosen by onlyFields (e => e.Name or e => new { e.A, e.B }).</summary>
        public static int UpdateOnly<T, TKey>(this IDbConnection db, T model, Expression<Func<T, TKey>> onlyFields, Expression<Func<T, bool>> where)
        {
            List<FieldDefinition> fields = new SqlExpressionVisitor<T>().GetFields(onlyFields);
            return UpdateWhere(db, fields.Select(f => Pair(f, f.GetValue(model))), where);
        }

        /// <summary>Sets the columns whose values in item are not their type's default.</summary>
        public static int UpdateNonDefaults<T>(this IDbConnection db, T item, Expression<Func<T, bool>> where)
        {
            ModelDefinition modelDef = ModelDefinition.For(typeof(T));
            var values = modelDef.Fields
                .Where(f => !f.IsPrimaryKey && !f.AutoIncrement)
                .Select(f => Pair(f, f.GetValue(item)))
                .Where(p => !IsDefault(p.Value, p.Key.FieldType));
            return UpdateWhere(db, values, where);
        }

        private static bool IsDefault(object value, Type type)
        {
            if (value == null)
                return true;
            return type.IsValueType && Nullable.GetUnderlyingType(type) == null && value.Equals(Activator.CreateInstance(type));
        }

        private static KeyValuePair<FieldDefinition, object> Pair(FieldDefinition field, object value)
        {
            return new KeyValuePair<FieldDefinition, object>(field, value);
        }

        private static int UpdateWhere<T>(IDbConnection db, IEnumerable<KeyValuePair<FieldDefinition, object>> values, Expression<Func<T, bool>> where)
        {
            var visitor = new SqlExpressionVisitor<T>();
            string condition = visitor.ToCondition(where);
            return UpdateFields(db, ModelDefinition.For(typeof(T)), values, condition, visitor.Params);
        }

        private static int UpdateFields(IDbConnection db, ModelDefinition modelDef, IEnumerable<KeyValuePair<FieldDefinition, object>> values, string condition, IEnumerable<KeyValuePair<string, object>> conditionParams)
        {
            List<KeyValuePair<FieldDefinition, object>> list = values.ToList();
            if (list.Count == 0)
                return 0;
            string sql = "UPDATE " + Dialect.GetQuotedTableName(modelDef.ModelName) + " SET "
                + string.Join(", ", list.Select((p, i) => OrmLiteSql.QuotedColumn(p.Key) + " = @s" + i))
                + " WHERE " + condition;
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, sql))
            {
                for (int i = 0; i < list.Count; i++)
                    OrmLiteSql.AddParam(cmd, "@s" + i, DbValues.ToDbValue(list[i].Value));
                OrmLiteSql.AddParams(cmd, conditionParams);
                return cmd.ExecuteNonQuery();
            }
        }

        public static int Delete<T>(this IDbConnection db, Expression<Func<T, bool>> where)
        {
            var visitor = new SqlExpressionVisitor<T>();
            string condition = visitor.ToCondition(where);
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, "DELETE FROM " + OrmLiteSql.QuotedTable(typeof(T)) + " WHERE " + condition))
            {
                OrmLiteSql.AddParams(cmd, visitor.Params);
                return cmd.ExecuteNonQuery();
            }
        }

        public static int DeleteById<T>(this IDbConnection db, object id)
        {
            ModelDefinition modelDef = ModelDefinition.For(typeof(T));
            string sql = "DELETE FROM " + OrmLiteSql.QuotedTable(typeof(T)) + " WHERE " + OrmLiteSql.QuotedColumn(modelDef.PrimaryKey) + " = @id";
            using (IDbCommand cmd = OrmLiteSql.CreateCommand(db, sql))
            {
                OrmLiteSql.AddParam(cmd, "@id", DbValues.ToDbValue(id));
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Drops the tables (with what depends on them) and creates them anew, in the given order.</summary>
        public static void DropAndCreateTables(this IDbConnection db, params Type[] tableTypes)
        {
            // All tables are dropped first, in reverse order, and only then created in the given
            // order. ServiceStack instead drops and recreates each table in turn, in the given
            // order.
            foreach (Type type in Enumerable.Reverse(tableTypes))
                ExecuteSql(db, Dialect.DropTableSql(OrmLiteSql.QuotedTable(type)));
            foreach (Type type in tableTypes)
            {
                foreach (string sql in CreateTableStatements(ModelDefinition.For(type)))
                    ExecuteSql(db, sql);
            }
        }

        private static IEnumerable<string> CreateTableStatements(ModelDefinition modelDef)
        {
            string table = Dialect.GetQuotedTableName(modelDef.ModelName);
            var columns = new List<string>();
            foreach (FieldDefinition field in modelDef.Fields)
            {
                string column = Dialect.GetColumnDefinition(OrmLiteSql.QuotedColumn(field), field.FieldType, field.IsPrimaryKey, field.AutoIncrement);
                if (!field.IsPrimaryKey && !field.IsNullable)
                    column += " NOT NULL";
                if (field.DefaultValue != null)
                    column += " DEFAULT " + field.DefaultValue;
                if (field.ForeignKeyType != null)
                {
                    ModelDefinition referenced = ModelDefinition.For(field.ForeignKeyType);
                    column += " REFERENCES " + Dialect.GetQuotedTableName(referenced.ModelName) + " (" + OrmLiteSql.QuotedColumn(referenced.PrimaryKey) + ")";
                }
                columns.Add(column);
            }
            yield return "CREATE TABLE " + table + " (" + string.Join(", ", columns) + ")";

            string tableName = Dialect.NamingStrategy.GetTableName(modelDef.ModelName);
            foreach (FieldDefinition field in modelDef.Fields.Where(f => f.IsIndexed && !f.IsPrimaryKey))
            {
                string indexName = (field.IsUnique ? "uidx_" : "idx_") + tableName + "_" + Dialect.NamingStrategy.GetColumnName(field.FieldName);
                yield return "CREATE " + (field.IsUnique ? "UNIQUE " : "") + "INDEX " + Dialect.GetQuotedColumnName(indexName)
                    + " ON " + table + " (" + OrmLiteSql.QuotedColumn(field) + ")";
            }
        }
    }
}
