// Part of the ServiceStack.OrmLite v3 stand-in, written for this back end from its callers: the
// dialects (PostgreSQL through Npgsql, the one the code runs on; a SQLite base for the code's
// Mono.Data.Sqlite provider), naming, quoting, column types of the DDL and the last insert id.
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using Npgsql;
using NpgsqlTypes;
using ServiceStack.Text;

namespace ServiceStack.OrmLite
{
    public static class OrmLiteConfig
    {
        private static IOrmLiteDialectProvider _dialectProvider;

        /// <summary>The dialect of the last OrmLiteConnectionFactory made (PostgreSQL before any).</summary>
        public static IOrmLiteDialectProvider DialectProvider
        {
            // With no dialect set, this stub falls back to PostgreSQL, unlike OrmLite, which
            // throws and asks for OrmLiteConfig.DialectProvider to be set first.
            get { return _dialectProvider ?? PostgreSqlOrmLiteDialectProvider.Instance; }
            set { _dialectProvider = value; }
        }
    }

    /// <summary>
    /// This stub declares only these members; OrmLite's own interface also declares statement
    /// builders such as ToCreateTableStatement and ToSelectStatement.
    /// </summary>
    public interface IOrmLiteDialectProvider
    {
        OrmLiteNamingStrategyBase NamingStrategy { get; set; }

        IDbConnection CreateConnection(string connectionString);

        /// <summary>A value as an SQL literal (SqlFormat, Params).</summary>
        string GetQuotedValue(object value, Type fieldType);

        string GetQuotedColumnName(string columnName);

        string GetQuotedTableName(string tableName);

        string LastInsertIdSql { get; }

        /// <summary>Column type (and serial/primary key form) of a field in CREATE TABLE.</summary>
        string GetColumnDefinition(string quotedName, Type fieldType, bool isPrimaryKey, bool autoIncrement);

        string DropTableSql(string quotedTableName);

        /// <summary>Sets a command parameter's value (and type, where the dialect needs one).</summary>
        void SetParameter(IDbDataParameter parameter, object dbValue);
    }

    /// <summary>Maps model and property names to table and column names.</summary>
    public abstract class OrmLiteNamingStrategyBase
    {
        public virtual string GetTableName(string name)
        {
            return name;
        }

        public virtual string GetColumnName(string name)
        {
            return name;
        }
    }

    internal class LowercaseNamingStrategy : OrmLiteNamingStrategyBase
    {
        public override string GetTableName(string name)
        {
            return name.ToLowerInvariant();
        }

        public override string GetColumnName(string name)
        {
            return name.ToLowerInvariant();
        }
    }

    public abstract class OrmLiteDialectProviderBase : IOrmLiteDialectProvider
    {
        protected OrmLiteDialectProviderBase()
        {
            NamingStrategy = new LowercaseNamingStrategy();
        }

        public OrmLiteNamingStrategyBase NamingStrategy { get; set; }

        IDbConnection IOrmLiteDialectProvider.CreateConnection(string connectionString)
        {
            return CreateConnection(connectionString);
        }

        protected abstract IDbConnection CreateConnection(string connectionString);

        public abstract string LastInsertIdSql { get; }

        public virtual string GetQuotedColumnName(string columnName)
        {
            return "\"" + NamingStrategy.GetColumnName(columnName).Replace("\"", "\"\"") + "\"";
        }

        public virtual string GetQuotedTableName(string tableName)
        {
            return "\"" + NamingStrategy.GetTableName(tableName).Replace("\"", "\"\"") + "\"";
        }

        public virtual string GetQuotedValue(object value, Type fieldType)
        {
            if (value == null || value is DBNull)
                return "NULL";
            var inValues = value as SqlInValues;
            if (inValues != null)
                return inValues.ToSqlInString();
            var partial = value as PartialSqlString;
            if (partial != null)
                return partial.Text;
            Type type = value.GetType();
            if (value is bool)
                return FormatBool((bool)value);
            if (value is DateTime)
                return Quote(((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture));
            if (type.IsEnum || value is string || value is char || value is Guid)
                return Quote(value.ToString());
            if (type.IsPrimitive || value is decimal)
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            return Quote(TypeSerializer.SerializeToString(value, type));
        }

        protected virtual string FormatBool(bool value)
        {
            return value ? "true" : "false";
        }

        protected static string Quote(string text)
        {
            return "'" + text.Replace("'", "''") + "'";
        }

        public virtual string GetColumnDefinition(string quotedName, Type fieldType, bool isPrimaryKey, bool autoIncrement)
        {
            Type t = Nullable.GetUnderlyingType(fieldType) ?? fieldType;
            if (autoIncrement)
                return quotedName + (t == typeof(long) ? " BIGSERIAL" : " SERIAL") + (isPrimaryKey ? " PRIMARY KEY" : "");
            return quotedName + " " + GetColumnType(t) + (isPrimaryKey ? " PRIMARY KEY" : "");
        }

        protected virtual string GetColumnType(Type t)
        {
            if (t == typeof(string) || t == typeof(char) || t.IsEnum) return "TEXT";
            if (t == typeof(bool)) return "BOOLEAN";
            if (t == typeof(Guid)) return "UUID";
            if (t == typeof(DateTime)) return "TIMESTAMP";
            if (t == typeof(DateTimeOffset)) return "TIMESTAMPTZ";
            if (t == typeof(TimeSpan)) return "INTERVAL";
            if (t == typeof(byte) || t == typeof(sbyte) || t == typeof(short)) return "SMALLINT";
            if (t == typeof(int) || t == typeof(ushort)) return "INTEGER";
            if (t == typeof(long) || t == typeof(uint)) return "BIGINT";
            if (t == typeof(ulong)) return "NUMERIC(20)";
            if (t == typeof(float)) return "REAL";
            if (t == typeof(double)) return "DOUBLE PRECISION";
            if (t == typeof(decimal)) return "NUMERIC(38,6)";
            if (t == typeof(byte[])) return "BYTEA";
            return "TEXT"; // JSV text of a complex value
        }

        public virtual string DropTableSql(string quotedTableName)
        {
            return "DROP TABLE IF EXISTS " + quotedTableName + " CASCADE";
        }

        public virtual void SetParameter(IDbDataParameter parameter, object dbValue)
        {
            parameter.Value = dbValue;
        }
    }

    public class PostgreSqlOrmLiteDialectProvider : OrmLiteDialectProviderBase
    {
        public static PostgreSqlOrmLiteDialectProvider Instance = new PostgreSqlOrmLiteDialectProvider();

        protected override IDbConnection CreateConnection(string connectionString)
        {
            return new NpgsqlConnection(connectionString);
        }

        public override string LastInsertIdSql
        {
            get { return "SELECT LASTVAL()"; }
        }

        /// <summary>
        /// Text goes as an untyped value, so PostgreSQL reads it as it reads a quoted literal
        /// (e.g. a Guid's text against a uuid column).
        /// </summary>
        public override void SetParameter(IDbDataParameter parameter, object dbValue)
        {
            parameter.Value = dbValue;
            var npgsqlParameter = parameter as NpgsqlParameter;
            if (npgsqlParameter != null && dbValue is string)
                npgsqlParameter.NpgsqlDbType = NpgsqlDbType.Unknown;
        }
    }

    /// <summary>SQLite: the subclass gives the ADO.NET connection (Mono.Data.Sqlite in this code).</summary>
    public abstract class SqliteOrmLiteDialectProviderBase : OrmLiteDialectProviderBase
    {
        public override string LastInsertIdSql
        {
            get { return "SELECT last_insert_rowid()"; }
        }

        protected override string FormatBool(bool value)
        {
            return value ? "1" : "0";
        }

        public override string GetColumnDefinition(string quotedName, Type fieldType, bool isPrimaryKey, bool autoIncrement)
        {
            if (autoIncrement)
                return quotedName + " INTEGER PRIMARY KEY AUTOINCREMENT";
            return base.GetColumnDefinition(quotedName, fieldType, isPrimaryKey, false);
        }

        protected override string GetColumnType(Type t)
        {
            if (t == typeof(bool) || t == typeof(long) || t == typeof(int) || t == typeof(short) || t == typeof(byte)) return "INTEGER";
            if (t == typeof(Guid) || t == typeof(DateTime)) return "TEXT";
            if (t == typeof(byte[])) return "BLOB";
            if (t == typeof(float) || t == typeof(double) || t == typeof(decimal)) return "REAL";
            return base.GetColumnType(t);
        }

        public override string DropTableSql(string quotedTableName)
        {
            return "DROP TABLE IF EXISTS " + quotedTableName;
        }

        public override void SetParameter(IDbDataParameter parameter, object dbValue)
        {
            if (dbValue is Guid)
                dbValue = dbValue.ToString();
            parameter.Value = dbValue;
        }
    }
}
