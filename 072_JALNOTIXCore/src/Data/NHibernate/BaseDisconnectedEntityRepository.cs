using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.Linq;

namespace JALNOTIX.Core.Data.NHibernate
{
    /// <summary>
    /// Base for repositories that read and write through raw SQL strings rather than mapped
    /// sessions.
    /// </summary>
    public abstract class BaseDisconnectedEntityRepository<TEntity>
    {
        protected readonly INativeDbConnection _nativeDbConnection;
        protected readonly string _table;

        protected const string True = "true"; 
        protected const string False = "false"; 
        protected const string Null = "NULL";
        protected const string EmptyTag = "empty";
        protected const string SplitSeparator = "#*#";
        protected const string DELIMITER = SplitSeparator;
        // The same separator under the names the briefing repositories and update steps join rows with.
        protected const string ElementDelimiter = SplitSeparator;
        protected const string StringSeparator = SplitSeparator;
        protected const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// The separator that SQL joins a row's columns with (split back by SplitEntityOnProperties).
        /// </summary>
        protected readonly string _delimeter = SplitSeparator;

        protected BaseDisconnectedEntityRepository(INativeDbConnection nativeDbConnection, string table)
        {
            _nativeDbConnection = nativeDbConnection;
            _table = table;
        }

        /// <summary>
        /// Each row from GetList is one string with values joined by SplitSeparator; map receives
        /// the parts in that order.
        /// </summary>
        protected ICollection<TEntity> GetAll(string sql, Func<string[], TEntity> map)
        {
            return _nativeDbConnection
                .GetList(sql)
                .Select(e => map(SplitEntityOnProperties(e)))
                .ToList();
        }

        protected static string[] SplitEntityOnProperties(string entity)
        {
            // StringSplitOptions.None keeps empty parts so positions stay stable: "a#*##*#c" gives
            // three parts, the middle one empty.
            return entity.Split(new[] { SplitSeparator }, StringSplitOptions.None);
        }

        protected virtual int GetBatchSize()
        {
            return 10;
        }
        /// <summary>
        /// Statements are joined with ";" and sent in groups of GetBatchSize: 25 entities with size
        /// 10 give calls of 10, 10 and 5. An empty array sends nothing.
        /// </summary>
        protected void ExecuteWithBatch(TEntity[] entities, Func<TEntity, string> getSql)
        {
            ExecuteBatch(entities, GetBatchSize(), getSql);
        }

        /// <summary>
        /// The statements of batchSize entities at a time, joined with ";" into one call.
        /// </summary>
        protected void ExecuteBatch(TEntity[] entities, int batchSize, Func<TEntity, string> getSql)
        {
            var sqlQuieries = new Collection<string>();
            foreach (var entity in entities)
            {
                sqlQuieries.Add(getSql(entity));
                if (sqlQuieries.Count == batchSize)
                {
                    _nativeDbConnection.ExecuteUpdate(string.Join(";", sqlQuieries));
                    sqlQuieries.Clear();
                }
            }
            // Sends the last, partly filled group.
            if (sqlQuieries.Count > 0)
            {
                _nativeDbConnection.ExecuteUpdate(string.Join(";", sqlQuieries));    
            }
        }
    

        /// <summary>
        /// The split column at the index, or an empty string when the row has fewer columns.
        /// </summary>
        protected static string GetStringOrEmpty(string[] properties, int index)
        {
            return properties != null && index < properties.Length ? properties[index] ?? string.Empty : string.Empty;
        }

        protected static string GetStringOrEmpty(IDataReader reader, int ordinal)
        {
            return reader.IsDBNull(ordinal) ? string.Empty : reader.GetString(ordinal);
        }

        protected static DateTime GetDateTimeOrDefault(IDataReader reader, int ordinal)
        {
            return reader.IsDBNull(ordinal) ? default(DateTime) : reader.GetDateTime(ordinal);
        }

        protected static int GetIntOrDefault(IDataReader reader, int ordinal)
        {
            return reader.IsDBNull(ordinal) ? 0 : Convert.ToInt32(reader.GetValue(ordinal));
        }

        /// <summary>
        /// The date in DateTimeFormat, or an empty string when there is none.
        /// </summary>
        protected static string TryConvertDateTimeToStringOrEmpty(DateTime? value)
        {
            return value.HasValue ? value.Value.ToString(DateTimeFormat, CultureInfo.InvariantCulture) : string.Empty;
        }

        /// <summary>
        /// One parameter a value (prefix0, prefix1, …) added to parameters; returns their names
        /// joined for an IN (…) list.
        /// </summary>
        protected static string MakeWhereIN<T>(IEnumerable<T> values, string prefix, IDictionary<string, object> parameters)
        {
            var names = new List<string>();
            foreach (var value in values)
            {
                var name = prefix + names.Count;
                parameters[name] = value;
                names.Add(name);
            }

            return string.Join(", ", names);
        }
    }
}
