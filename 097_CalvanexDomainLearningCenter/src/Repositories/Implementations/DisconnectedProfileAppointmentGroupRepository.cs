/*
 * Reads, in one query, every pairing of an active appointment with a profile and turns each row
 * into a ProfileAppointmentGroup. Each item holds the appointment's id, name and group and the
 * profile's alternative name, and no state is kept beyond the connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Reads the profiles of the active appointments (Appointment___Profile), one row an
    /// appointment and a profile.
    /// </summary>
    public class DisconnectedProfileAppointmentGroupRepository : IReadOnlyDisconnectedEntityRepository<ProfileAppointmentGroup>
    {
        /// <summary>
        /// Rows are sorted by appointment id, then profile id, so one appointment's rows lie
        /// together; an appointment linked to three profiles yields three rows.
        /// </summary>
        private const string Sql = @"SELECT a.id, a.""name"", a.groupid, p.alternativename
  FROM appointment___profile ap
  JOIN appointment a ON a.id = ap.appointmentid
  JOIN profile p ON p.id = ap.profileid
 WHERE a.isactive
 ORDER BY a.id, p.id";

        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedProfileAppointmentGroupRepository(INativeDbConnection nativeDbConnection)
        {
            if (nativeDbConnection == null)
                throw new ArgumentNullException(nameof(nativeDbConnection));
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<ProfileAppointmentGroup> GetAll(params object[] @params)
        {
            // The params are ignored. A NULL group id becomes 0 and a NULL name or alternative
            // name becomes null.
            return _nativeDbConnection.GetList(Sql, new Dictionary<string, object>(), r => new ProfileAppointmentGroup
                {
                    EntityId = r.GetInt32(0),
                    EntityName = r.IsDBNull(1) ? null : r.GetString(1),
                    GroupId = r.IsDBNull(2) ? 0 : r.GetInt32(2),
                    ProfileAlternativeName = r.IsDBNull(3) ? null : r.GetString(3)
                })
                .ToList();
        }
    }
}
