/*
 * Lists the distinct names of active briefings that are linked through professions to subdivisions
 * having system users, optionally narrowed by subdivision ids, a name substring and an exclusion
 * list. GetAll builds each optional WHERE fragment as a string that stays empty when its filter is
 * unused. It splices the fragments into one SQL command and hands that to the base GetAll, whose
 * mapping takes the single name column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    /// <summary>
    /// Query options for GetAll; SubdivisionIds and SelectedBriefings must be non-null because
    /// GetAll calls Any() on both.
    /// </summary>
    public class BriefingWithSubdivisionFilter
    {
        public bool ShowUnscheduledAndDirected { get; set; }

        public string NameFilter { get; set; }

        public IEnumerable<int> SubdivisionIds { get; set; }

        public IEnumerable<string> SelectedBriefings { get; set; }
    }

    public class DisconnectedBriefingWithSubdivisionRepository : 
        BaseDisconnectedEntityRepository<string>,
        IReadOnlyDisconnectedEntityRepositoryWithParams<string, BriefingWithSubdivisionFilter>
    
    {
        public DisconnectedBriefingWithSubdivisionRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Briefing")
        {
        }

        public ICollection<string> GetAll(BriefingWithSubdivisionFilter filter)
        {
            string unscheduledAndDirected = String.Empty;
            // Unless ShowUnscheduledAndDirected is set, briefings whose UniqueId equals Guid.Empty
            // are left out.
            if (!filter.ShowUnscheduledAndDirected)
                unscheduledAndDirected = $@"AND br.uniqueid != '{Guid.Empty}'";

            string nameFilter = String.Empty;
            // Single quotes are doubled, so O'Neil becomes O''Neil inside the LIKE pattern.
            if (!String.IsNullOrEmpty(filter.NameFilter))
                nameFilter = $@"AND lower(br.""name"") like '%{filter.NameFilter.Replace("'", "''")}%'";

            string selectedBriefings = String.Empty;
            // Names A and O'B produce "NOT IN ('A', 'O''B')"; a null entry becomes an empty quoted
            // string.
            if (filter.SelectedBriefings.Any())
                selectedBriefings = $@"AND lower(br.""name"") NOT IN ('{String.Join("', '", filter.SelectedBriefings.Select(name => name?.Replace("'", "''")))}')";

            // With no subdivision ids the condition reads "IN (NULL) OR s.id IS NULL"; with ids 3
            // and 5 it reads "IN (3,5) OR s.id IS NULL".
            string sqlCommand = $@"
WITH bp AS (
SELECT b.BriefingId
  FROM Briefing___Profession b, Profession pr, Profession___Subdivision ps, Subdivision s, Subdivision___SystemUser su, SystemUser u
 WHERE b.ProfessionId = pr.Id
   AND pr.Id = ps.ProfessionId
   AND ps.SubdivisionId = s.Id
   AND su.SubdivisionId = s.Id 
   AND u.Id = su.SystemUserId
   AND (s.id IN ({(filter.SubdivisionIds.Any() ? string.Join(",", filter.SubdivisionIds) : "NULL")}) OR s.id IS NULL)
)

SELECT DISTINCT br.name
  FROM {_table} br
 WHERE EXISTS (SELECT * FROM bp WHERE bp.BriefingId = br.id LIMIT 1) 
   AND br.isactive
   {selectedBriefings}
   {nameFilter}
   {unscheduledAndDirected}
 ORDER BY br.name";
            return GetAll(sqlCommand, properties => properties[0]);
        }
    }
}
