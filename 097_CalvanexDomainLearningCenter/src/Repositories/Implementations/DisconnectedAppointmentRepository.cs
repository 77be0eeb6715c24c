/*
 * Reads appointments by id and inserts new ones with one statement per row. An appointment's group
 * is kept only as a Group holding its Id, so the group's other fields stay unset.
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
    /// Reads the appointments of a node's database ("appointment") by their ids. The Group of an
    /// appointment carries only its Id.
    /// </summary>
    public class DisconnectedAppointmentRepository : BaseDisconnectedEntityRepository<Appointment>
    {
        public DisconnectedAppointmentRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "appointment")
        {
        }

        /// <summary>
        /// Null ids read every appointment.
        /// </summary>
        public ICollection<Appointment> GetAll(ICollection<int> appointmentIds)
        {
            // An empty list returns at once without a query, while null reads every row.
            if (appointmentIds != null && appointmentIds.Count == 0)
                return new List<Appointment>();

            var parameters = new Dictionary<string, object>();
            // The ids are made distinct before MakeWhereIN fills the parameters, so ids 4, 4 and 9
            // are passed as 4 and 9.
            var where = appointmentIds == null ? string.Empty : $" WHERE Id IN ({MakeWhereIN(appointmentIds.Distinct(), "@id", parameters)})";

            // A null IsActive or IsPrivate column reads as false, and a null GroupId leaves Group
            // null. Rows come back ordered by Id.
            return _nativeDbConnection.GetList($"SELECT Id, Name, IsActive, IsPrivate, GroupId FROM {_table}{where} ORDER BY Id", parameters, r => new Appointment
                {
                    Id = r.GetInt32(0),
                    Name = r.IsDBNull(1) ? null : r.GetString(1),
                    IsActive = !r.IsDBNull(2) && r.GetBoolean(2),
                    IsPrivate = !r.IsDBNull(3) && r.GetBoolean(3),
                    Group = r.IsDBNull(4) ? null : new Group { Id = r.GetInt32(4) }
                })
                .ToList();
        }

        /// <summary>
        /// Each appointment gets the Id its row is given.
        /// </summary>
        public void Insert(params Appointment[] entities)
        {
            // Each appointment is inserted with its own statement, in array order.
            foreach (var appointment in entities)
            {
                // RETURNING hands back the new row's Id, which overwrites whatever Id the object
                // held. A null Name or a missing Group is written as SQL NULL.
                appointment.Id = _nativeDbConnection.UniqueResult($"INSERT INTO {_table} (Name, IsActive, IsPrivate, GroupId) VALUES (@name, @isactive, @isprivate, @groupid) RETURNING Id;",
                    new Dictionary<string, object>
                    {
                        { "@name", (object)appointment.Name ?? DBNull.Value }, { "@isactive", appointment.IsActive }, { "@isprivate", appointment.IsPrivate },
                        { "@groupid", (object)appointment.Group?.Id ?? DBNull.Value }
                    });
            }
        }
    }
}
