/*
 * Runs raw SQL through commands that subclasses create, and maps the rows with caller callbacks,
 * OrmLite's ConvertToList or scalar casts; update methods return row counts. Every query method
 * first calls CheckTransaction. When the setting allows it, that check logs the caller's stack
 * trace if the subclass supplies a session whose transaction isn't active, so queries run outside
 * a transaction can be traced. Each method creates and disposes its own command and reader, while
 * the connection belongs to the subclass. Methods that use yield return run nothing until
 * enumeration starts, and they keep the reader open until the caller finishes or disposes the
 * enumerator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using NHibernate;
using ServiceStack.OrmLite;
using System.Data;
using JALNOTIX.Core.Logging;
using log4net;
using JALNOTIX.Core.Properties;

namespace JALNOTIX.Core.Data
{
    public abstract class BaseNativeDbConnection : INativeDbConnection
    {
        /// <summary>
        /// CheckTransaction writes its stack traces to this logger at error level.
        /// </summary>
        private static ILog _log = Log.CreateLogger("missing-transaction");
        /// <summary>
        /// Read once when the type initializes, so later changes to the setting don't affect this
        /// class.
        /// </summary>
        private static readonly bool allowMissingTransactionLogging = Settings.Default.AllowMissingTransactionLogging;

        public abstract IDbCommand CreateDbCommand(string sql);
        public abstract IDbConnection Connection { get; }
        public abstract ISession GetSession();

        /// <summary>
        /// Maps only the first row and ignores any rows after it; returns default(T), which is null
        /// for reference types, when the query yields no rows.
        /// </summary>
        public T GetSingle<T>(string sql, Func<IDataReader, T> mapFunc)
        {
            CheckTransaction();

            using (IDbCommand cmd = CreateDbCommand(sql))
            using (IDataReader reader = cmd.ExecuteReader())
            {
                if (reader.Read())
                {
                    T result = mapFunc(reader);
                    reader.Close();
                    return result;
                }

                reader.Close();
                return default;
            }
        }

        /// <summary>
        /// This is an iterator, so CheckTransaction, command creation and execution all wait until
        /// the first MoveNext. The reader then stays open while the caller enumerates, so the
        /// results must be consumed while the connection is still usable.
        /// </summary>
        public IEnumerable<T> GetList<T>(string sql, Func<IDataReader, T> mapFunc)
        {
            CheckTransaction();

            using (IDbCommand command = CreateDbCommand(sql))
            using (IDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                    yield return mapFunc(reader);
                reader.Close();
            }
        }

        /// <summary>
        /// Binds each dictionary entry as a named parameter before executing; as in the other
        /// iterator overload, nothing runs until enumeration begins.
        /// </summary>
        public IEnumerable<T> GetList<T>(string sql, Dictionary<string, object> parameters, Func<IDataReader, T> mapFunc)
        {
            CheckTransaction();

            using (IDbCommand command = CreateDbCommand(sql))
            {
                foreach (KeyValuePair<string, object> param in parameters)
                {
                    IDbDataParameter npgsqlParameter = command.CreateParameter();
                    npgsqlParameter.ParameterName = param.Key;
                    npgsqlParameter.Value = param.Value;
                    command.Parameters.Add(npgsqlParameter);
                }

                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                        yield return mapFunc(reader);
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Materializes all rows into T through OrmLite's ConvertToList before the reader is
        /// disposed.
        /// </summary>
        public ICollection<T> GetList<T>(string sql)
        {
            CheckTransaction();
            using (IDbCommand cmd = CreateDbCommand(sql))
            using (IDataReader res = cmd.ExecuteReader())
                return res.ConvertToList<T>();
        }

        public ICollection<T> GetList<T>(string sql, IReadOnlyDictionary<string, object> parameters)
        {
            CheckTransaction();

            using (IDbCommand cmd = CreateDbCommand(sql))
            {
                AddParams(cmd, parameters);
                using (IDataReader res = cmd.ExecuteReader())
                    return res.ConvertToList<T>();
            }
        }

        /// <summary>
        /// Reads column 0 of each row and casts it to string, so that column must hold text;
        /// returns an empty collection when no rows come back.
        /// </summary>
        public ICollection<string> GetList(string sql)
        {
            CheckTransaction();

            ICollection<string> result = new Collection<string>();
            using (IDbCommand cmd = CreateDbCommand(sql))
            using (IDataReader resultReader = cmd.ExecuteReader())
            {
                while (resultReader.Read())
                    result.Add((string)resultReader.GetValue(0));
                resultReader.Close();
            }

            return result;
        }

        /// <summary>
        /// Lazy counterpart of GetList(string): rows are read one at a time as the caller
        /// enumerates.
        /// </summary>
        public IEnumerable<string> GetEnumerable(string sql)
        {
            CheckTransaction();
            using (IDbCommand cmd = CreateDbCommand(sql))
            using (IDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                    yield return (string)reader.GetValue(0);
            }
        }

        /// <summary>
        /// Unboxes the first column of the first row straight to int, so the provider must return
        /// exactly an Int32; a long or decimal value fails the cast instead of being converted.
        /// </summary>
        public int UniqueResult(string sql)
        {
            CheckTransaction();

            using (IDbCommand cmd = CreateDbCommand(sql))
                return (int)cmd.ExecuteScalar();
        }

        /// <summary>
        /// Same as UniqueResult, but the scalar must be boxed as an Int64.
        /// </summary>
        public long UniqueResultLong(string sql)
        {
            CheckTransaction();

            using (IDbCommand cmd = CreateDbCommand(sql))
                return (long)cmd.ExecuteScalar();
        }

        public int UniqueResult(string sql, Dictionary<string, object> parameters)
        {
            CheckTransaction();

            using (IDbCommand cmd = CreateDbCommand(sql))
            {
                AddParams(cmd, parameters);
                return (int)cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Runs the statement for its side effects; the scalar it returns is discarded.
        /// </summary>
        public void ExecuteScalar(string sql, Dictionary<string, object> parameters)
        {
            CheckTransaction();

            using (IDbCommand cmd = CreateDbCommand(sql))
            {
                AddParams(cmd, parameters);
                cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Returns the number of affected rows that ExecuteNonQuery reports.
        /// </summary>
        public int ExecuteUpdate(string sql, Dictionary<string, object> parameters)
        {
            CheckTransaction();

            using (IDbCommand cmd = CreateDbCommand(sql))
            {
                AddParams(cmd, parameters);
                return cmd.ExecuteNonQuery();
            }
        }

        public int ExecuteUpdate(string sql)
        {
            CheckTransaction();

            using (IDbCommand cmd = CreateDbCommand(sql))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Prepares user text for a LIKE pattern by trimming, lowercasing and backslash-escaping
        /// the wildcards, so "  A_b% " becomes "a\_b\%". Null or empty input returns null, while
        /// whitespace-only input trims to an empty string and is returned as that.
        /// </summary>
        public string EscapeSymbolsForSQLParameter(string parameter)
        {
            if (!string.IsNullOrEmpty(parameter))
                return parameter
                    .Trim()
                    .ToLower()
                    .Replace("_", @"\_")
                    .Replace("%", @"\%");

            return null;
        }

        private void CheckTransaction()
        {
            // With logging disabled, the check returns at once and never touches the session.
            if (!allowMissingTransactionLogging)
                return;

            ISession session = GetSession();

            // A null session skips the check. An inactive transaction only logs; it never stops
            // the query.
            if (session != null && !session.Transaction.IsActive)
                _log.Error(Environment.StackTrace);
        }

        /// <summary>
        /// Used by the non-iterator overloads to bind each entry as a named parameter of the
        /// provider's own parameter type.
        /// </summary>
        private static void AddParams(IDbCommand command, IReadOnlyDictionary<string, object> parameters)
        {
            foreach (KeyValuePair<string, object> param in parameters)
            {
                IDbDataParameter npgsqlParameter = command.CreateParameter();
                npgsqlParameter.ParameterName = param.Key;
                // PostgreSQL exception if parameter is null
                npgsqlParameter.Value = param.Value ?? DBNull.Value;
                command.Parameters.Add(npgsqlParameter);
            }
        }
    }
}
