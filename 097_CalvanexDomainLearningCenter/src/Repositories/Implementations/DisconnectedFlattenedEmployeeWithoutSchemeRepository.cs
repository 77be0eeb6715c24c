/*
 * Lists active employees with their company, group and placement names, optionally narrowed to
 * group ids and to study flows, and wraps them in a FlattenedEmployees result. GetAll decides
 * which optional conditions apply and adds only their parameters. It then formats the matching
 * fragments into the fixed query and maps the rows by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Reads the active employees of the filter's groups and study flows with their company, group
    /// and placement names, ordered by full name.
    /// </summary>
    public class DisconnectedFlattenedEmployeeWithoutSchemeRepository
    {
        /// <summary>
        /// Placeholder {0} holds the group condition and {1} the study flow condition. The LEFT
        /// JOINs keep employees that have no company, group or placement, with null names for
        /// those. Rows are ordered by surname, then name, then given name.
        /// </summary>
        private const string Sql = @"SELECT e.id, e.surname, e.""name"", e.givenname, com.""name"", g.""name"", pl.""name""
  FROM employee e
  LEFT JOIN company com ON com.id = e.companyid
  LEFT JOIN ""group"" g ON g.id = e.groupid
  LEFT JOIN placement pl ON pl.id = e.placementid
 WHERE e.isactive{0}{1}
 ORDER BY e.surname, e.""name"", e.givenname";

        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedFlattenedEmployeeWithoutSchemeRepository(INativeDbConnection nativeDbConnection)
        {
            // A null connection fails at construction instead of at the first query.
            if (nativeDbConnection == null)
                throw new ArgumentNullException(nameof(nativeDbConnection));
            _nativeDbConnection = nativeDbConnection;
        }

        public FlattenedEmployees GetAll(FlattenedEmployeeFilter filter)
        {
            if (filter == null)
                throw new ArgumentNullException(nameof(filter));

            var parameters = new Dictionary<string, object>();
            // A null or empty GroupIds list adds no group condition, so every active employee can
            // be returned.
            var byGroups = filter.GroupIds != null && filter.GroupIds.Any();
            if (byGroups)
                parameters.Add("groupIds", filter.GroupIds.ToArray());
            // The study flow test uses EXISTS, so an employee who is in several of the given flows
            // still appears once.
            var byStudyFlows = filter.StudyFlowIds != null && filter.StudyFlowIds.Any();
            if (byStudyFlows)
                parameters.Add("studyFlowIds", filter.StudyFlowIds.ToArray());

            // When both lists are given, an employee must match both conditions.
            var sql = string.Format(Sql,
                byGroups ? " AND e.groupid = ANY(@groupIds)" : string.Empty,
                byStudyFlows ? " AND EXISTS (SELECT 1 FROM studyflow___employee sfe WHERE sfe.employeeid = e.id AND sfe.studyflowid = ANY(@studyFlowIds))" : string.Empty);

            // Id is read as a Guid with no null check, so that column must hold a value. The name
            // columns may be NULL.
            return new FlattenedEmployees
            {
                Employees = _nativeDbConnection.GetList(sql, parameters, r => new FlattenedEmployee
                    {
                        Id = r.GetGuid(0),
                        Surname = r.IsDBNull(1) ? null : r.GetString(1),
                        Name = r.IsDBNull(2) ? null : r.GetString(2),
                        GivenName = r.IsDBNull(3) ? null : r.GetString(3),
                        CompanyName = r.IsDBNull(4) ? null : r.GetString(4),
                        GroupName = r.IsDBNull(5) ? null : r.GetString(5),
                        PlacementName = r.IsDBNull(6) ? null : r.GetString(6)
                    })
                    .ToList()
            };
        }
    }
}
