using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Reads the full names and placements of a group's active employees (the name formed as the
    /// schema's partition views form it).
    /// </summary>
    public class DisconnectedEmployeeFullNameByGroupRepository
    {
        private const string Sql = @"SELECT e.id, (e.surname || ' ' || e.""name"" || COALESCE(' ' || e.givenname::text, '')), pl.""name""
  FROM employee e
  LEFT JOIN placement pl ON pl.id = e.placementid
 WHERE e.groupid = @groupId AND e.isactive";

        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedEmployeeFullNameByGroupRepository(INativeDbConnection nativeDbConnection)
        {
            if (nativeDbConnection == null)
                throw new ArgumentNullException(nameof(nativeDbConnection));
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<EmployeeFullName> GetAll(int groupId)
        {
            return _nativeDbConnection.GetList(Sql, new Dictionary<string, object> { { "groupId", groupId } }, r => new EmployeeFullName
                {
                    Id = r.GetGuid(0),
                    FullName = r.IsDBNull(1) ? null : r.GetString(1),
                    PlacementName = r.IsDBNull(2) ? null : r.GetString(2)
                })
                .ToList();
        }
    }
}
