/*
 * Reads the active employees of one study flow, optionally narrowed to given employee ids, and
 * maps each row to an EmployeeTrainingRequest. Each call formats a single query from fixed SQL
 * fragments and passes the ids as parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Reads the active employees of a study flow (studyflow___employee) for its training request:
    /// full name, company, SNILS and active appointments (joined with ", "), ordered by name.
    /// </summary>
    public class DisconnectedEmployeeTrainingRequestRepository
    {
        /// <summary>
        /// Placeholder {0} takes the optional employee-id condition and {1} takes the sort
        /// direction, both filled by string.Format in GetAll, so literal braces cannot be added to
        /// this text. COALESCE is needed because concatenating with NULL yields NULL: surname A,
        /// name B and no given name give 'A B' rather than a NULL full name. The appointment
        /// subquery yields NULL when the employee has no active appointment.
        /// </summary>
        private const string Sql = @"SELECT (e.surname || ' ' || e.""name"" || COALESCE(' ' || e.givenname::text, '')) AS fullname,
       com.""name"", e.snils,
       (SELECT string_agg(a.""name"", ', ' ORDER BY a.""name"")
          FROM appointment___employee ae
          JOIN appointment a ON a.id = ae.appointmentid AND a.isactive
         WHERE ae.employeeid = e.id)
  FROM studyflow___employee sfe
  JOIN employee e ON e.id = sfe.employeeid AND e.isactive
  LEFT JOIN company com ON com.id = e.companyid
 WHERE sfe.studyflowid = @studyFlowId{0}
 ORDER BY fullname {1}";

        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedEmployeeTrainingRequestRepository(INativeDbConnection nativeDbConnection)
        {
            // A null connection fails here instead of at the first query.
            if (nativeDbConnection == null)
                throw new ArgumentNullException(nameof(nativeDbConnection));
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<EmployeeTrainingRequest> GetAll(EmployeeTrainingFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));

            var parameters = new Dictionary<string, object> { { "studyFlowId", filter.StudyFlowId } };
            // A null or empty EmployeeIds list means no narrowing, not no rows.
            var byEmployees = filter.EmployeeIds != null && filter.EmployeeIds.Any();
            if (byEmployees)
                parameters.Add("employeeIds", filter.EmployeeIds.ToArray());

            // Only fixed fragments are formatted in, and the ids travel as the @employeeIds
            // parameter. SortAsc false gives DESC.
            var sql = string.Format(Sql, byEmployees ? " AND e.id = ANY(@employeeIds)" : string.Empty, filter.SortAsc ? "ASC" : "DESC");
            // Columns are read by position, so they must follow the SELECT order. Each NULL maps
            // to null.
            return _nativeDbConnection.GetList(sql, parameters, r => new EmployeeTrainingRequest
                {
                    FullName = r.IsDBNull(0) ? null : r.GetString(0),
                    CompanyName = r.IsDBNull(1) ? null : r.GetString(1),
                    Snils = r.IsDBNull(2) ? null : r.GetString(2),
                    AppointmentName = r.IsDBNull(3) ? null : r.GetString(3)
                })
                .ToList();
        }
    }
}
