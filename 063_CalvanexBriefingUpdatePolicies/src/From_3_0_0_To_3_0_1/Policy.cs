/*
 * Rebuilds the view_BriefingMatrix view, which has one row for each active briefing and each
 * active worker whose profession reference matches that briefing's profession. The work is done
 * only when the briefing table has a ProfessionId column, because the view both selects and joins
 * on that column. An inner query finds the latest passed Primary or Repeated result for any
 * briefing of the same profession, along with any unpassed Scheduled result for this briefing. The
 * outer query then derives IsPassed and NextDate from those values.
 */
using Calvanex.Core.Update;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Logging;

namespace Calvanex.Briefing.UpdatePolicies.From_3_0_0_To_3_0_1
{
    [Policy("3.0.0","3.0.1")]
    public class Policy : PolicyBase
    {
        public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            var session = sessionManager.Get();

            // If the column is missing, CREATE VIEW would fail, so the whole step is skipped.
            if (IsColumnExists(session, "Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing", "ProfessionId"))
            {
                // The old view is dropped first so that rerunning the step replaces it. NextDate
                // works as follows: if a worker has no passed result and no open Scheduled result,
                // it falls back to the worker's CreateDate; if a result has passed but nothing is
                // scheduled, NextDate is null. Because bse.ActualDate is part of the GROUP BY,
                // each distinct unpassed scheduled date produces its own row.
                Sql.ExecuteNonQuery(@"
DROP VIEW IF EXISTS `view_BriefingMatrix`;
CREATE VIEW `view_BriefingMatrix` AS
SELECT BriefingId, WorkerId, ProfessionId, LastPassed IS NOT NULL AS IsPassed, LastPassed, ActualDate,
    -- Õàðäêîä ëîãèêè ñëåäóþùàÿ äàòà ïðîñòàâëÿåòñÿ äàòîé ñîçäàíèÿ ðàáîòíèêà åñëè íå áûëî ñäà÷.
    CASE WHEN ActualDate IS NULL AND LastPassed IS NULL THEN WorkerCreateDate
    ELSE ActualDate
    END AS NextDate
FROM (
    SELECT
        b.Id AS BriefingId,
        w.Id AS WorkerId,
        b.ProfessionId AS ProfessionId,
        MAX(CASE WHEN brb.Id IS NULL THEN NULL ELSE br.ActualDate END) AS LastPassed,
        bse.ActualDate AS ActualDate,
        w.CreateDate AS WorkerCreateDate
    FROM
        Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing b,
        Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Worker w
        INNER JOIN Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_ProfessionReference pr
            ON pr.WorkerId = w.Id AND pr.ProfessionId = b.ProfessionId
        LEFT OUTER JOIN Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_BriefingTestResult br
            ON br.WorkerId = w.Id AND br.IsPassed = 1 AND (br.BriefingType = 'Primary' OR br.BriefingType = 'Repeated')
        LEFT OUTER JOIN Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_Briefing brb
            ON brb.Id = br.BriefingId AND brb.ProfessionId = b.ProfessionId
        LEFT OUTER JOIN Calvanex_Briefing__Calvanex_Briefing_Domain_Entities_BriefingTestResult bse
            ON bse.BriefingId = b.Id AND bse.WorkerId = w.Id AND bse.BriefingType = 'Scheduled' AND bse.IsPassed = 0
    WHERE
        b.IsActive = 1
        AND w.IsActive = 1
    GROUP BY w.Id, w.CreateDate, b.Id, b.ProfessionId, bse.ActualDate
    ) as q1;
", sessionManager);


            }
        }
    }
}
