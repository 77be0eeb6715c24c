/*
 * Holds the query and the mapping in one class: the constructor takes a native connection, and
 * GetAll runs one SQL query with the employee ids as an array parameter. It then maps each row
 * into a RequiredPreparationAdditionalEvent that wraps a partly filled AdditionalEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Entities
{
    /// <summary>
    /// Reads, for the given employees, each profile they have (directly, by group, appointment or
    /// company: the EmployeeProfileCache view) with each of its additional events of type
    /// RequiredPreparationConfirmation.
    /// </summary>
    public class DisconnectedRequiredPreparationAdditionalEvent : IReadOnlyDisconnectedEntityRepositoryWithParams<RequiredPreparationAdditionalEvent, ICollection<Guid>>
    {
        private const string Sql = @"SELECT DISTINCT epc.employeeid, epc.profileid, a.id, a.""name"", a.jsonsettings
  FROM employeeprofilecache epc
  JOIN additionalevent___profile ap ON ap.profileid = epc.profileid
  JOIN additionalevent a ON a.id = ap.additionaleventid
 WHERE a.""type"" = 'RequiredPreparationConfirmation'
   AND epc.employeeid = ANY(@employeeIds)";

        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedRequiredPreparationAdditionalEvent(INativeDbConnection nativeDbConnection)
        {
            if (nativeDbConnection == null)
                throw new ArgumentNullException(nameof(nativeDbConnection));
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<RequiredPreparationAdditionalEvent> GetAll(ICollection<Guid> employeeIds)
        {
            // Null or empty input returns a new empty list without touching the database.
            if (employeeIds == null || employeeIds.Count == 0)
                return new List<RequiredPreparationAdditionalEvent>();

            // Column ordinals 0 to 4 follow the SELECT order, so reordering the SELECT breaks this
            // mapping. Name and settings may be null. Type is set as a constant because the WHERE
            // clause admits only that type.
            return _nativeDbConnection.GetList(Sql, new Dictionary<string, object> { { "employeeIds", employeeIds.ToArray() } },
                    r => new RequiredPreparationAdditionalEvent
                    {
                        EmployeeId = r.GetGuid(0),
                        ProfileId = r.GetInt32(1),
                        AdditionalEvent = new AdditionalEvent
                        {
                            Id = r.GetInt32(2),
                            Name = r.IsDBNull(3) ? null : r.GetString(3),
                            Type = AdditionalEventType.RequiredPreparationConfirmation,
                            JsonSettings = r.IsDBNull(4) ? null : r.GetString(4)
                        }
                    })
                .ToList();
        }
    }
}
