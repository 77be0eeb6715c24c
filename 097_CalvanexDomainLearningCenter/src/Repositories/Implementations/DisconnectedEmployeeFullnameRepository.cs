/*
 * Reads each employee's id, full name and placement name in one query. The SELECT text and the row
 * reader are shared with DisconnectedEmployeeFullNameByGroupRepository, which adds only its own
 * WHERE.
 */
using System.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Reads the full names and placements of the given employees (the name formed as the
    /// schema's partition views form it).
    /// </summary>
    public class DisconnectedEmployeeFullnameRepository
    {
        /// <summary>
        /// In PostgreSQL, || with a NULL yields NULL, so a null surname or name makes the whole
        /// name null. A null givenname becomes '' through COALESCE: surname A, name B and no
        /// givenname give "A B".
        /// </summary>
        internal const string Select = @"SELECT e.id, (e.surname || ' ' || e.""name"" || COALESCE(' ' || e.givenname::text, '')), pl.""name""
  FROM employee e
  LEFT JOIN placement pl ON pl.id = e.placementid";

        /// <summary>
        /// The ids go in as one array parameter matched with ANY, not as a list of placeholders.
        /// </summary>
        private const string Sql = Select + @"
 WHERE e.id = ANY(@ids)";

        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedEmployeeFullnameRepository(INativeDbConnection nativeDbConnection)
        {
            if (nativeDbConnection == null)
                throw new ArgumentNullException(nameof(nativeDbConnection));
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<EmployeeFullName> GetAll(ICollection<Guid> employeeIds)
        {
            // Null or empty ids return an empty list without a query.
            if (employeeIds == null || employeeIds.Count == 0)
                return new List<EmployeeFullName>();

            return _nativeDbConnection.GetList(Sql, new Dictionary<string, object> { { "ids", employeeIds.ToArray() } }, Read)
                .ToList();
        }

        /// <summary>
        /// Reads by ordinal, so the ordinals must keep the Select's column order: id, full name,
        /// placement name.
        /// </summary>
        internal static EmployeeFullName Read(IDataReader r)
        {
            return new EmployeeFullName
            {
                Id = r.GetGuid(0),
                FullName = r.IsDBNull(1) ? null : r.GetString(1),
                PlacementName = r.IsDBNull(2) ? null : r.GetString(2)
            };
        }
    }
}
