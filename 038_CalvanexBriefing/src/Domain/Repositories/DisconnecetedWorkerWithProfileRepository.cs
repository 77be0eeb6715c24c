/*
 * Loads workers, with their subdivision and profiles, in one PostgreSQL query and builds a
 * WorkerMap from the result. Each row packs one worker into a single string whose parts are joined
 * with '#*#'. The profile part is itself a '#--#'-joined list of 'id#||#name#||#syncId' items. The
 * rows are split and parsed into two results. One is a dictionary keyed by worker guid. The other
 * is a dictionary of profiles keyed by profile id, where each profile collects the guids of its
 * workers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class DisconnecetedWorkerWithProfileRepository :
                BaseDisconnectedEntityRepository<WorkerMap>,
                IReadOnlySyncEntityRepositoryWithParams<WorkerMap, WorkerFilter>
    {
        /// <summary>
        /// Passes the connection and the "Workers" name to the base repository.
        /// </summary>
        public DisconnecetedWorkerWithProfileRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "Workers")
        {
        }

        public WorkerMap GetAll(WorkerFilter @params)
        {
            // The select list order fixes the indexes read below: 0 guid, 1 id, 2 full name, 3
            // subdivision id, 4 email, 5 subdivision order, 6 profiles, 7 subdivision name.
            var sql = @"
select 
guid  || '#*#' ||
w.id  || '#*#' ||
w.SecondName || ' ' || w.Name || COALESCE((' ' || w.ThirdName)::text, '')  || '#*#' ||
COALESCE(subdivisionid, 0)  || '#*#' ||
COALESCE(email, 'empty')  || '#*#' ||
COALESCE(s.orderinsubdivisionsstructure , 0)|| '#*#' ||
COALESCE(string_agg(pw.profileid || '#||#' || p.""name"" || '#||#' || p.syncprofileid, '#--#'), 'empty') || '#*#' ||
COALESCE(s.name, 'empty')
from worker w 
left join subdivision s on s.id = subdivisionid 
left join profile___worker pw  on pw.workerid = w.id 
left join profile p on pw.profileid = p.id  
where ";

            // Exactly one branch is chosen. A non-empty WorkerIds list wins and applies no active
            // or absent filter at all.
            if (@params.WorkerIds != null && @params.WorkerIds.Any())
                sql = $"{sql} w.id IN ({string.Join(", ", @params.WorkerIds)})";
            else if ((@params.Upcomming != null && @params.Upcomming.Length > 0) || @params.Overdue != null)
                sql = $"{sql} w.isactive = true and w.IsTemporarilyAbsent = false ";
            else
            {
                sql = $"{sql} w.isactive = true and w.IsTemporarilyAbsent = false ";
                // Matches the search text anywhere in the full name, ignoring case. Single quotes
                // are doubled so the text stays inside the SQL literal.
                if (!string.IsNullOrWhiteSpace(@params.WorkerFullName))
                    sql = $"{sql} and lower(w.SecondName || ' ' || w.Name || COALESCE((' ' || w.ThirdName)::text, '')) like lower('%{@params.WorkerFullName.Replace("'", "''")}%') ";
                
                // Keeps only workers that have a professionreference row for the given profession.
                if (@params.ProfessionId != null)
                    sql = $"{sql} and w.Id in (select workerid from professionreference where professionid={@params.ProfessionId}) ";

                if (@params.SubdivisionsIds != null && @params.SubdivisionsIds.Any())
                    sql = $"{sql} and w.subdivisionid in ({string.Join(",", @params.SubdivisionsIds)}) ";

                if (@params.WorkShiftsIds != null && @params.WorkShiftsIds.Any())
                    sql = $"{sql} and w.workShiftId in ({string.Join(",", @params.WorkShiftsIds)}) ";
            }
            
            // Grouping by w.id and s.id lets string_agg fold all of a worker's profile rows into
            // one field, while the worker and subdivision columns stay in the select.
            sql = $"{sql} group by w.id, s.id";

            // This is filled as a side effect of the Select below. It only holds data after
            // ToDictionary has enumerated every row, so it must be read after that call.
            var profiles = new Dictionary<int, ProfilesSyncInfo>();
            var dictionary = this._nativeDbConnection
                .GetList(sql)
                .Select(e =>
                {
                    var properties = SplitEntityOnProperties(e);
                    // A worker with no profiles still yields one joined row with NULL profile
                    // columns. That makes string_agg NULL, and COALESCE turns it into 'empty',
                    // which is mapped here to an empty string.
                    var workerProfiles = properties[6] != "empty" ? properties[6] : string.Empty;
                    if (!string.IsNullOrWhiteSpace(workerProfiles))
                    {
                        var profiels = workerProfiles.Split(new[] { "#--#" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var profile in profiels)
                        {
                            var prop = profile.Split(new[] { "#||#" }, StringSplitOptions.RemoveEmptyEntries);
                            // The first worker seen for a profile creates its entry. Later workers
                            // with the same profile id are appended to that entry's Workers list.
                            if (!profiles.ContainsKey(int.Parse(prop[0])))
                            {
                                profiles.Add(int.Parse(prop[0]), new ProfilesSyncInfo
                                {
                                    ProfileId = int.Parse(prop[0]),
                                    SyncProfileId = int.Parse(prop[2]),
                                    Name = prop[1],
                                    Workers = new List<Guid> { Guid.Parse(properties[0]) }
                                });
                            }
                            else
                            {
                                profiles[int.Parse(prop[0])].Workers.Add(Guid.Parse(properties[0]));
                            }
                        }
                    }
                    // The tuple order differs from the select order: name, subdivision order,
                    // email, subdivision id, subdivision name. A worker whose SecondName is
                    // "Smith", whose Name is "Ann" and whose ThirdName is NULL gets the name
                    // "Smith Ann", with no trailing space.
                    return new
                    {
                        key = Guid.Parse(properties[0]),
                        val = new KeyValuePair<int, Tuple<string, int, string, int, string>>(
                            int.Parse(properties[1]),
                            new Tuple<string, int, string, int, string>(
                                properties[2],
                                int.Parse(properties[5]),
                                properties[4] != "empty" ? properties[4] : string.Empty,
                                int.Parse(properties[3]),
                                properties[7] != "empty" ? properties[7] : string.Empty)
                        )
                    };
                })
                .ToDictionary(k => k.key, v => v.val);

            return new WorkerMap
            {
                Map = dictionary,
                Profiles = profiles
            };
        }
    }
}
