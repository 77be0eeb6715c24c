/*
 * Reads every pairing of a worker with a briefing reachable through the worker's profession
 * references, and records unscheduled briefing assignments for such pairings. GetAll joins Worker,
 * ProfessionReference, Briefing___Profession and Briefing and reads the 21 selected columns by
 * position into a BriefingWorker. It stamps each result with the Cause and ActualDate from the
 * parameters rather than from the row. Insert turns each BriefingWorker into one INSERT into
 * BriefingTestResult and passes the statements to ExecuteWithBatch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Briefing.Domain.Repositories.Params;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using Guid = System.Guid;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <inheritdoc />
    public class DisconnectedBriefingWorkerRepository : 
        BaseDisconnectedEntityRepository<BriefingWorker>, 
        IDisconnectedEntityRepositoryWithReadInsertAndParams<BriefingWorker, BriefingWorkerParams>
    {
        public DisconnectedBriefingWorkerRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Worker")
        {
        }

        public ICollection<BriefingWorker> GetAll(BriefingWorkerParams @params)
        {
            // With IsPrimary true the condition is just "b.IsActive"; with IsPrimary false it
            // becomes "pr.IsPrimary AND b.IsActive", so only primary profession references count.
            string exelude = @params.IsPrimary ? "" : "pr.IsPrimary";
            exelude += (string.IsNullOrWhiteSpace(exelude) ? "" : " AND ") + "b.IsActive";


            // The select order fixes the reader ordinals used below: 0 to 8 are briefing columns,
            // 9 to 19 worker columns, and 20 is the briefing's CustomizableBriefingType.
            string sqlCommand = $@"
SELECT DISTINCT
    b.Id ,
    b.Name,
    b.AlternativeName,
    b.UniqueId,
    b.Code,
    b.Path,
    b.QuestionsInTicket,
    b.IsActive,
    b.IsLocked,
    w.Id,
    w.Guid,
    w.CreateDate,
    w.Name,
    w.SecondName,
    w.ThirdName,
    w.BirthYear,
    w.Number,
    w.IsActive,
    w.SubdivisionId,
    w.WorkShiftId,
    b.CustomizableBriefingType
FROM {_table} w
INNER JOIN ProfessionReference pr ON w.Id = pr.WorkerId
INNER JOIN (SELECT DISTINCT * FROM Briefing___Profession) bp ON pr.ProfessionId = bp.ProfessionId
INNER JOIN Briefing b ON b.Id = bp.BriefingId
WHERE {exelude}";

            // Ordinals 6, 15 and 18 are read without an IsDBNull check, so those columns must be
            // non-null or GetInt32 throws. Other nullable columns fall back to empty strings,
            // default Guid and DateTime values, false, or a null WorkShift.
            // CustomizableBriefingType is parsed by member name, so an unknown name throws.
            return _nativeDbConnection.GetList(sqlCommand, (IDataReader reader) => new BriefingWorker
            {
                Briefing = new Entities.Briefing
                {
                    Id = reader.GetInt32(0),
                    Name = !reader.IsDBNull(1) ? reader.GetString(1) : string.Empty,
                    AlternativeName = !reader.IsDBNull(2) ? reader.GetString(2) : string.Empty,
                    UniqueId = !reader.IsDBNull(3) ? reader.GetGuid(3) : new Guid(),
                    Code = !reader.IsDBNull(4) ? reader.GetString(4) : string.Empty,
                    Path = !reader.IsDBNull(5) ? reader.GetString(5) : string.Empty,
                    QuestionsInTicket = reader.GetInt32(6),
                    IsActive = !reader.IsDBNull(7) ? reader.GetBoolean(7) : false,
                    IsLocked = !reader.IsDBNull(8) ? reader.GetBoolean(8) : false,
                    CustomizableBriefingType = !reader.IsDBNull(20) ? (CustomizableBriefingType)Enum.Parse(typeof(CustomizableBriefingType), reader.GetString(20)) : default(CustomizableBriefingType),
                },
                Worker = new Worker
                {
                    Id = reader.GetInt32(9),
                    Guid = !reader.IsDBNull(10) ? reader.GetGuid(10) : new Guid(),
                    CreateDate = !reader.IsDBNull(11) ? reader.GetDateTime(11) : new DateTime(),
                    Name = !reader.IsDBNull(12) ? reader.GetString(12) : string.Empty,
                    SecondName = !reader.IsDBNull(13) ? reader.GetString(13) : string.Empty,
                    ThirdName = !reader.IsDBNull(14) ? reader.GetString(14) : string.Empty,
                    BirthYear = reader.GetInt32(15),
                    Number = !reader.IsDBNull(16) ? reader.GetString(16) : string.Empty,
                    IsActive = !reader.IsDBNull(17) ? reader.GetBoolean(17) : false,
                    Subdivision = new Subdivision { Id = reader.GetInt32(18)},
                    WorkShift = !reader.IsDBNull(19) ? new WorkShift { Id = reader.GetInt32(19) } : null
                },
                Cause = @params.Cause,
                ActualDate = @params.ActualDate
            }).ToList();
        }

        public void Insert(params BriefingWorker[] entities)
        {
            // Each row is an unscheduled result with no attempt yet: attempt 0, not passed, not
            // complete, no login and no evidence. C# booleans render as False, a null Cause
            // becomes an empty quoted string rather than NULL, and ActualDate is written in the
            // yyyy-MM-dd HH:mm:ss format.
            ExecuteWithBatch(entities, e =>
                $@"
INSERT INTO {"BriefingTestResult"} (
    TestUniqueId, 
    Evidence,
    ActualDate, 
    BriefingType, 
    UnscheduledBriefingCause, 
    AttemptNumber, 
    IsPassed, 
    IsComplete, 
    LoginId, 
    WorkerId, 
    BriefingId
)
VALUES ('{Guid.Empty}', {"NULL"}, '{$"{e.ActualDate.ToString("yyyy-MM-dd HH:mm:ss")}"}', '{BriefingType.Unscheduled}', '{e.Cause?.Replace("'", "''")}', {0}, {false}, {false}, {"NULL"}, {e.Worker.Id}, {e.Briefing.Id});
");
        }
    }
}
