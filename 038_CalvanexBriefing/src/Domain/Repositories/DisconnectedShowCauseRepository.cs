/*
 * Reports whether a worker's most recent Scheduled, Primary or Repeated result for a briefing was
 * passed.
 */
using System;
using System.Linq;
using Calvanex.Briefing.Domain.Repositories.Interfaces;
using JALNOTIX.Core.Data;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class DisconnectedShowCauseRepository : IDisconnectedShowCauseRepository
    {
        protected readonly INativeDbConnection _nativeDbConnection;

        public DisconnectedShowCauseRepository(INativeDbConnection nativeDbConnection)
        {
            _nativeDbConnection = nativeDbConnection;
        }

        public bool ShowCause(int workerid, int briefingid)
        {
            // The inner query picks that latest result by actualdate, and the higher id wins a
            // tie; the worker and briefing ids are formatted into the SQL.
            string sql =
                String.Format(
                    @"
SELECT ispassed
    FROM briefingtestresult
    WHERE id =
        (SELECT id
         FROM briefingtestresult
             WHERE workerid = {0} 
                AND briefingid = {1}  
                AND briefingtype in ('Scheduled', 'Primary', 'Repeated')
            ORDER BY actualdate desc, id desc
            limit 1)", workerid, briefingid);
            // No matching result gives false.
            return _nativeDbConnection.GetList(sql, reader => reader.GetBoolean(0)).ToList().FirstOrDefault();
        }
    }   // class
}   // namespace
