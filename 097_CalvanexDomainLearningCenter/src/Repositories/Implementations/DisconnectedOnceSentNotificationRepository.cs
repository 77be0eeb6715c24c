/*
 * Filters monitoring profile results down to those whose employee and profile pair has no row yet
 * in the oncesentnotification table, using one query per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.Entities.Pseudo;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.LearningCenter.Repositories.Implementations
{
    /// <summary>
    /// Once-only notifications: a result's is still to be sent while the OnceSentNotification table
    /// holds no row of its employee and profile.
    /// </summary>
    public class DisconnectedOnceSentNotificationRepository : IDisconnectedOnceSentNotificationsRepository
    {
        private readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedOnceSentNotificationRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public ICollection<MonitoringFlattenedProfileResult> GetAll(ICollection<MonitoringFlattenedProfileResult> profileResults)
        {
            // Null or empty input returns an empty list without a query.
            if (profileResults == null || profileResults.Count == 0)
                return new List<MonitoringFlattenedProfileResult>();

            // The query matches employee ids and profile ids separately, so it can return pairs
            // that are not in the input. For example, input A-1 and B-2 can bring back A-2. The
            // exact-pair lookup below ignores such extras.
            var sent = new HashSet<Tuple<Guid, int>>(_nativeDbConnection.GetList(
                "SELECT n.employeeid, n.profileid FROM oncesentnotification n " +
                "WHERE n.employeeid = ANY(@employeeIds) AND n.profileid = ANY(@profileIds)",
                new Dictionary<string, object>
                {
                    { "@employeeIds", profileResults.Select(r => r.EmployeeId).Distinct().ToArray() },
                    { "@profileIds", profileResults.Select(r => r.ProfileId).Distinct().ToArray() }
                },
                reader => Tuple.Create(reader.GetGuid(0), reader.GetInt32(1))));

            // Tuple equality compares both items. Input order is kept, and duplicate input pairs
            // stay duplicated.
            return profileResults.Where(r => !sent.Contains(Tuple.Create(r.EmployeeId, r.ProfileId))).ToList();
        }
    }
}
