/*
 * Reads cached groups from the CachedGroups table, optionally filtered by a name substring,
 * returning one row per distinct normalized name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JALNOTIX.Core.Data;

using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
  public class DisconnectedCachedGroupLookupRepository : BaseDisconnectedEntityRepository<CachedGroupSchema>, IDisconnectedCachedGroupLookupRepository
  {
    public DisconnectedCachedGroupLookupRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "CachedGroups")
    {
    }

    /// <inheritdoc />
    public ICollection<CachedGroupSchema> GetAll(string filter)
    {
      string where = string.Empty;
      var parameters = new Dictionary<string, object>();

      // A null or empty filter means no WHERE clause. Otherwise the trimmed, lower-cased filter is
      // matched anywhere in the lower-cased name, and a whitespace-only filter trims to empty and
      // matches every non-null name.
      if (!string.IsNullOrEmpty(filter))
      {
        where += " WHERE lower(name) like('%' || @filter || '%') ";
        parameters.Add("@filter", filter.Trim().ToLower());
      }

      // DISTINCT ON collapses names that differ only in case or surrounding spaces, such as Alpha
      // and " alpha". The ORDER BY does not fix which of those rows is kept.
      var sql = $@"
SELECT DISTINCT ON (LOWER(TRIM(name)))
Id, Name
FROM {_table}
{where}
ORDER BY LOWER(TRIM(name))";
      // A null name is returned as an empty string.
      return _nativeDbConnection.GetList<CachedGroupSchema>(
        sql,
        parameters,
        reader => new CachedGroupSchema
        {
          Id = reader.GetInt32(0),
          Name = !reader.IsDBNull(1) ? reader.GetString(1): string.Empty
      }).ToList();
    }
  }
}
