/*
 * Runs raw SQL text directly. The generic GetList overloads turn each IDataReader row into a T
 * through mapFunc, and one of them also binds named parameters from the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace JALNOTIX.Core.Data
{
	public interface INativeDbConnection
	{
		ICollection<string> GetList(string sql);
		IEnumerable<T> GetList<T>(string sql, Func<IDataReader, T> mapFunc);
		IEnumerable<T> GetList<T>(string sql, Dictionary<string, object> parametrs, Func<IDataReader, T> mapFunc);
		IEnumerable<string> GetEnumerable(string sql);
		int UniqueResult(string sql);
		int ExecuteUpdate(string sql);
	}
}
