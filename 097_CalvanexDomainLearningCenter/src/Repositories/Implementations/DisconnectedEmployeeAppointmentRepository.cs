/*
 * Reads, adds and deletes the rows that link an employee Guid to an appointment id, one statement
 * per link. Each link carries only those two ids.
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
    /// The links of employees and their appointments (Appointment___Employee) in a node's database.
    /// </summary>
    public class DisconnectedEmployeeAppointmentRepository : BaseDisconnectedEntityRepository<EmployeeAppointment>
    {
        public DisconnectedEmployeeAppointmentRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "appointment___employee")
        {
        }

        /// <summary>
        /// Null ids read every link.
        /// </summary>
        public ICollection<EmployeeAppointment> GetAll(ICollection<Guid> employeeIds)
        {
            // An empty id list returns an empty result without a query, while null reads every
            // link.
            if (employeeIds != null && employeeIds.Count == 0)
                return new List<EmployeeAppointment>();

            var parameters = new Dictionary<string, object>();
            // The ids are made distinct before MakeWhereIN, so an id passed twice adds no second
            // parameter. There is no ORDER BY, so rows come in the database's order.
            var where = employeeIds == null ? string.Empty : $" WHERE EmployeeId IN ({MakeWhereIN(employeeIds.Distinct(), "@employeeid", parameters)})";

            return _nativeDbConnection.GetList($"SELECT EmployeeId, AppointmentId FROM {_table}{where}", parameters, r => new EmployeeAppointment
                {
                    EmployeeId = r.GetGuid(0),
                    AppointmentId = r.GetInt32(1)
                })
                .ToList();
        }

        public void Insert(params EmployeeAppointment[] entities)
        {
            // Each link is inserted with its own statement, in array order. Both ids are taken
            // from the link as they are.
            foreach (var link in entities)
                _nativeDbConnection.ExecuteUpdate($"INSERT INTO {_table} (EmployeeId, AppointmentId) VALUES (@employeeid, @appointmentid)",
                    new Dictionary<string, object> { { "@employeeid", link.EmployeeId }, { "@appointmentid", link.AppointmentId } });
        }

        public void Remove(params EmployeeAppointment[] entities)
        {
            // The delete matches both ids, so it removes every row with that exact pair and leaves
            // the employee's other appointments in place. A pair with no row deletes nothing.
            foreach (var link in entities)
                _nativeDbConnection.ExecuteUpdate($"DELETE FROM {_table} WHERE EmployeeId = @employeeid AND AppointmentId = @appointmentid",
                    new Dictionary<string, object> { { "@employeeid", link.EmployeeId }, { "@appointmentid", link.AppointmentId } });
        }
    }
}
