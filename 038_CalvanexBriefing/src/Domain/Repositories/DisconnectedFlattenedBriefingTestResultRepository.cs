/*
 * Loads briefing test results as flat records for the matrix view, keeping passed Primary or
 * Repeated results and failed Scheduled ones. GetAll concatenates eight columns into one
 * DELIMITER-separated value per row and appends optional subdivision, work shift and session
 * conditions. It then maps the fields back into typed properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Briefing.Domain.NotPersisted;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class DisconnectedFlattenedBriefingTestResultRepository : BaseDisconnectedEntityRepository<FlattenedBriefingTestResult>,
        IReadOnlyDisconnectedEntityRepositoryWithParams<FlattenedBriefingTestResult, BriefingMatrixViewFilter>
    {
        public DisconnectedFlattenedBriefingTestResultRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "BriefingTestResult")
        {

        }

        public ICollection<FlattenedBriefingTestResult> GetAll(BriefingMatrixViewFilter filter)
        {
            // The cause is coalesced to 'empty' because a NULL operand would make the whole
            // concatenated value NULL; the mapping turns 'empty' back into an empty string.
            string sql = $@"
SELECT (
    btr.WorkerId || '{DELIMITER}' ||
    b.Id || '{DELIMITER}' ||
    b.Name || '{DELIMITER}' ||
    b.UniqueId || '{DELIMITER}' ||
    btr.BriefingType || '{DELIMITER}' ||
    btr.IsPassed || '{DELIMITER}' ||
    btr.ActualDate || '{DELIMITER}' ||
    COALESCE(btr.UnscheduledBriefingCause::text, 'empty')
) AS Value
FROM {_table} AS btr 
INNER JOIN Briefing AS b ON b.Id = btr.BriefingId
INNER JOIN Worker AS w ON btr.WorkerId = w.Id";

            // The LoginResult join is added only for a non-zero SessionId, matching the
            // lr.SessionId condition appended further down; a null filter adds neither.
            if (filter != null && filter.SessionId != 0)
            {
                sql = $@"{sql} 
INNER JOIN LoginResult AS lr ON w.Id = lr.WorkerId";
            }
            
            sql = $@"{sql} 
WHERE btr.WorkerId IS NOT NULL AND (((btr.BriefingType = 'Primary' OR btr.BriefingType = 'Repeated') AND btr.IsPassed = true) OR (btr.BriefingType = 'Scheduled' AND btr.IsPassed = false))
";

            // Subdivisions 2 and 7 give "AND w.SubdivisionId IN (2, 7)"; an empty or null list
            // adds no condition.
            if (filter?.SubdivisionIds != null && filter.SubdivisionIds.Any())
                sql = $@"{sql} AND w.SubdivisionId IN ({string.Join(", ", filter.SubdivisionIds)})";

            if (filter?.WorkShiftIds != null && filter.WorkShiftIds.Any())
                sql = $@"{sql} AND w.WorkShiftId IN ({string.Join(", ", filter.WorkShiftIds)})";

            if (filter != null && filter.SessionId != 0)
                sql = $@"{sql} AND lr.SessionId = {filter.SessionId}";

            // IsPassed holds PostgreSQL's text for a boolean, so only "true" maps to true;
            // BriefingType must name a BriefingType member or Enum.Parse throws.
            return GetAll(sql, properties => new FlattenedBriefingTestResult()
            {
                WorkerId = int.Parse(properties[0]),
                BriefingId = int.Parse(properties[1]),
                BriefingName = properties[2],
                BriefingUniqueId = Guid.Parse(properties[3]),
                BriefingType = (BriefingType)Enum.Parse(typeof(BriefingType), properties[4]),
                IsPassed = properties[5] == "true",
                ActualDate = DateTime.Parse(properties[6]),
                UnscheduledBriefingCause = properties[7] != "empty" ? properties[7] : string.Empty
            });
        }
    }
}
