/*
 * Raw SQL access over an IDbConnection that bypasses entity mapping. Callers pass SQL text and
 * either a function that maps each IDataReader row to a T, or they use a typed overload. Several
 * overloads also accept a dictionary of named parameters. UniqueResult returns an int and
 * UniqueResultLong returns a long, so a scalar that may exceed the int range needs the long
 * variant.
 */
using System.Collections.Generic;
using System.Data;

namespace JALNOTIX.Core.Data
{
    public interface INativeDbConnection
    {
        IDbConnection Connection { get; }

        /// <summary>
        /// mapFunc turns the reader, positioned on the result row, into the returned T.
        /// </summary>
        T GetSingle<T>(string sql, System.Func<IDataReader, T> mapFunc);

        IEnumerable<T> GetList<T>(string sql, System.Func<IDataReader, T> mapFunc);

        IEnumerable<T> GetList<T>(string sql, Dictionary<string, object> parameters, System.Func<IDataReader, T> mapFunc);

        ICollection<T> GetList<T>(string sql);

        ICollection<T> GetList<T>(string sql, IReadOnlyDictionary<string, object> parameters);

        ICollection<string> GetList(string sql);

        IEnumerable<string> GetEnumerable(string sql);

        int UniqueResult(string sql);

        int UniqueResult(string sql, Dictionary<string, object> parameters);

        void ExecuteScalar(string sql, Dictionary<string, object> parameters);

        int ExecuteUpdate(string sql);

        int ExecuteUpdate(string sql, Dictionary<string, object> parameters);

        IDbCommand CreateDbCommand(string sql);

        long UniqueResultLong(string sql);

        string EscapeSymbolsForSQLParameter(string parameter);
    }
}
