/*
 * Reads login results together with the worker's names, the worker's profession names and the
 * session's anonymous flag. The results can be narrowed by session id, by login id, or by both. A
 * single grouped SQL query returns one separator-joined string per login result, and the mapper
 * rebuilds a LoginResult with a Worker, its ProfessionReferences and a Session.
 */
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Collections.Generic;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class DisconnectedLoginResultFilter
    {
        public int SessionId { get; set; }
        public int LoginId { get; set; }
    }

    public class DisconnectedLoginResultExtendedRepository : BaseDisconnectedEntityRepository<LoginResult>,
        IReadOnlyDisconnectedEntityRepositoryWithParams<LoginResult, DisconnectedLoginResultFilter>
    {
        public DisconnectedLoginResultExtendedRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "LoginResult")
        {
        }

        public ICollection<LoginResult> GetAll(DisconnectedLoginResultFilter filter)
        {
            // Nullable columns are COALESCEd to 'empty' or 0, because a single NULL in PostgreSQL
            // would make the whole || chain NULL. The LEFT joins keep logins that have no worker
            // or no professions. The INNER join on Session drops logins whose session is missing.
            // string_agg joins all profession names with ';' into one field per login.
            string sql = $@"
SELECT (
    lr.Id || '{StringSeparator}' || 
    COALESCE(lr.Evidence::text, 'empty') || '{StringSeparator}' || 
    COALESCE(lr.ActualDate::text, 'empty') || '{StringSeparator}' ||
    COALESCE(lr.WorkerId, 0) || '{StringSeparator}' || 
	COALESCE(w.Name::text, 'empty') || '{StringSeparator}' || 
	COALESCE(w.SecondName::text, 'empty') || '{StringSeparator}' || 
	COALESCE(w.ThirdName::text, 'empty') || '{StringSeparator}' || 
    COALESCE(string_agg(p.Name, ';')::text, 'empty') || '{StringSeparator}' ||
    lr.SessionId  || '{StringSeparator}' ||
    COALESCE(s.IsAnonymous::bool, false)
) AS Value  
FROM {_table} AS lr    
LEFT OUTER JOIN Worker AS w ON lr.WorkerId = w.Id
LEFT OUTER JOIN ProfessionReference pr ON pr.WorkerId = w.Id
LEFT OUTER JOIN Profession p ON pr.ProfessionId = p.Id
INNER JOIN Session s ON lr.SessionId = s.Id";
            // A null filter or a zero id adds no condition.
            if ((filter?.SessionId ?? 0) != 0)
            {
                sql = $" {sql} \r\nWHERE lr.SessionId = {filter.SessionId}";
            }

            if ((filter?.LoginId ?? 0) != 0)
            {
                // Uses AND when the session condition is already present, and WHERE otherwise. For
                // example, SessionId 0 with LoginId 9 gives "WHERE lr.Id = 9".
                sql = $" {sql} \r\n{(filter.SessionId != 0 ? "AND" : "WHERE")} lr.Id = {filter.LoginId}";
            }

            // GROUP BY lists every column that is not aggregated, so string_agg folds all
            // profession rows into one row per login result.
            sql = $" {sql} Group By lr.Id,lr.Evidence,lr.ActualDate,lr.WorkerId,w.Name,w.SecondName,w.ThirdName,lr.SessionId,s.IsAnonymous";

            return this.GetAll(sql, properties =>
            {
                List<ProfessionReference> professions = new List<ProfessionReference>();
                // A login without a worker gets WorkerId 0 from the COALESCE, so this Worker has
                // Id 0 and empty names.
                var worker = new Worker
                {
                    Id = int.Parse(properties[3]),
                    Name = properties[4] != "empty" ? properties[4] : string.Empty,
                    SecondName = properties[5] != "empty" ? properties[5] : string.Empty,
                    ThirdName = properties[6] != "empty" ? properties[6] : string.Empty
                };

                // The ';'-joined names are split back into separate names. Any profession name
                // that itself contains ';' would be split into several entries.
                foreach (var profession in (properties[7] != "empty" ? properties[7].Split(';') : new string[0]))
                {
                    // Only the profession name is filled in, since the query selects only Name.
                    var refence = new ProfessionReference() { Profession = new Profession { Name = profession } };
                    professions.Add(refence);
                }
                worker.AddProfessionReferences(professions);
                return new LoginResult
                {
                    Id = int.Parse(properties[0]),
                    Evidence = properties[1] != "empty" ? properties[1] : string.Empty,
                    ActualDate = properties[2] != "empty" ? DateTime.Parse(properties[2]) : default(DateTime),
                    Worker = worker,
                    Session = new Session
                    {
                        Id = int.Parse(properties[8]),
                        IsAnonymous = bool.Parse(properties[9])
                    }
                };
            });
        }
    }
}
