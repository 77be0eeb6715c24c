/*
 * Reads, adds and deletes employee-to-profile link rows, one statement per link. Insert and both
 * removal methods build their parameters through the same Parameters helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// The links of employees and profiles (Employee___Profile) in a node's database.
    /// </summary>
    public class DisconnectedEmployeeProfileRepository : BaseDisconnectedEntityRepository<EmployeeProfile>, IDisconnectedEmployeeProfileRepository
    {
        public DisconnectedEmployeeProfileRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "employee___profile")
        {
        }

        /// <summary>
        /// A null filter, or one without ids, reads every link.
        /// </summary>
        public ICollection<EmployeeProfile> GetAll(EmployeeProfileFilter parameter)
        {
            var ids = parameter?.EmployeeIds;
            var parameters = new Dictionary<string, object>();
            // Unlike the appointment repositories, an empty id array does not return early. It
            // runs the query with WHERE false and so gets no rows. The ids are made distinct
            // before going to MakeWhereIN.
            var where = ids == null ? string.Empty : ids.Length == 0 ? " WHERE false" : $" WHERE EmployeeId IN ({MakeWhereIN(ids.Distinct(), "@employeeid", parameters)})";

            // There is no ORDER BY, so rows come in the database's order.
            return _nativeDbConnection.GetList($"SELECT EmployeeId, ProfileId FROM {_table}{where}", parameters, r => new EmployeeProfile
                {
                    EmployeeId = r.GetGuid(0),
                    ProfileId = r.GetInt32(1)
                })
                .ToList();
        }

        public void Insert(params EmployeeProfile[] entities)
        {
            // Each link is inserted with its own statement, in array order.
            foreach (var link in entities)
                _nativeDbConnection.ExecuteUpdate($"INSERT INTO {_table} (EmployeeId, ProfileId) VALUES (@employeeid, @profileid)", Parameters(link));
        }

        public void Remove(params EmployeeProfile[] entities)
        {
            // Remove only hands on to RemoveByEmployeeIdAndProfileId, so both delete the same way.
            RemoveByEmployeeIdAndProfileId(entities);
        }

        public void RemoveByEmployeeIdAndProfileId(params EmployeeProfile[] employeeProfiles)
        {
            // Each pair is deleted by both ids, which leaves the employee's other profiles in
            // place. A pair with no row changes nothing.
            foreach (var link in employeeProfiles)
                _nativeDbConnection.ExecuteUpdate($"DELETE FROM {_table} WHERE EmployeeId = @employeeid AND ProfileId = @profileid", Parameters(link));
        }

        private static Dictionary<string, object> Parameters(EmployeeProfile link)
        {
            return new Dictionary<string, object> { { "@employeeid", link.EmployeeId }, { "@profileid", link.ProfileId } };
        }
    }
}
