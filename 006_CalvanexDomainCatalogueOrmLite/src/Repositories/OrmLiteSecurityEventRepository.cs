/*
 * Stores and queries security events through OrmLite, converting between the domain SecurityEvent
 * and its row types. GetAll builds one WHERE clause with named parameters from a
 * SecurityEventFilter. It uses that clause in a sorted, paged select joined to nodes and in an
 * unpaged count, and returns one page together with the total. Writes go through UnmapEntity,
 * which also derives the stored sort order from the event type. CheckInvalidPasswordCount records
 * a failed authentication and, in the same transaction, counts matching events to decide whether
 * to record a repeated-failure event too.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Filters;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Logging;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    
    public class OrmLiteSecurityEventRepository : OrmLiteRepository<SecurityEvent, SecurityEventDto, int>, ISecurityEventRepository<SecurityEvent>
    {
        /// <summary>
        /// Has no nodes join, so any WHERE clause shared with Sql may only use se columns. With no
        /// ORDER BY or paging it gives the total across all pages.
        /// </summary>
        private const string CountSql = @"
SELECT COUNT(*)
FROM securityevents se
{0}
";

        /// <summary>
        /// The placeholders take the WHERE, ORDER BY and OFFSET/FETCH clauses in that order. The
        /// left join keeps events that have no matching node, and both node columns then read '-'.
        /// A matched node whose label or name is null reads '(default)'.
        /// </summary>
        private const string Sql = @"
SELECT 
	se.id,
    se.timestamp,
    se.eventtype,
    se.systemuserlogin,
    se.ipaddress,
    se.eventContent,
    se.nodeid,
    CASE WHEN n.id IS NULL THEN '-' ELSE COALESCE(n.localnodedistributionlabel, '(default)') END AS nodename,
    CASE WHEN n.id IS NULL THEN '-' ELSE COALESCE(n.name, '(default)') END AS nodeidname
FROM
    securityevents se
LEFT OUTER JOIN 
    nodes n ON se.nodeid = n.id
{0}
{1}
{2}
";

        public OrmLiteSecurityEventRepository(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        /// <summary>
        /// NodeName and NodeIdName come from the joined node columns of Sql, not from the events
        /// table.
        /// </summary>
        protected override SecurityEvent MapEntity(SecurityEventDto dto)
        { 
            return new SecurityEvent
            {
                Id = dto.Id,
                TimeStamp = dto.TimeStamp,
                EventType = dto.EventType,
                SystemUserLogin = dto.SystemUserLogin,
                IpAddress = dto.IpAddress,
                IsPrivate = dto.IsPrivate,
                EventContent=dto.EventContent,
                NodeId=dto.NodeId,
                NodeName=dto.NodeName,
                NodeIdName=dto.NodeIdName,
                
            };
        }

        /// <summary>
        /// SortOrder stores the numeric value of the event type, and the "Type" case in
        /// BuildSortingClause orders by it.
        /// </summary>
        private static Schema.SecurityEvent UnmapEntity(SecurityEvent entity)
        {
            var dto = new Schema.SecurityEvent
            {
                Id = entity.Id,
                TimeStamp = entity.TimeStamp,
                EventType = entity.EventType,
                SystemUserLogin = entity.SystemUserLogin,
                IpAddress = entity.IpAddress,
                IsPrivate = entity.IsPrivate,
                EventContent=entity.EventContent,
                NodeId=entity.NodeId,
                SortOrder = (int)entity.EventType
            };

            return dto;
        }

        public override int Add(SecurityEvent entity)
        {
            var newId = 0;

            using (var connection = ConnectionFactory.OpenDbConnection())
            using (var transaction = connection.OpenTransaction())
            {
                var dto = UnmapEntity(entity);
                connection.InsertParam(dto);
                // Read on the same connection straight after the insert, before the commit, and
                // cast to int.
                newId = (int)connection.GetLastInsertId();

                transaction.Commit();
            }

            return newId;
        }

        public override void Update(SecurityEvent entity)
        {
            _log.TryLogOperation(entity.Id, RepositoryAction.Update);
            
            using (var connection = ConnectionFactory.OpenDbConnection())
            {
                var dto = UnmapEntity(entity);
                connection.UpdateParam(dto);
            }
        }

        /// <summary>
        /// Both queries share the WHERE string and the parameter dictionary, so Count is the number
        /// of all matching events, whatever page Entities holds. With no rows, FirstOrDefault
        /// yields 0.
        /// </summary>
        public SecurityEventCollectionResult GetAll(SecurityEventFilter filter)
        {
            using (var connection = ConnectionFactory.OpenDbConnection())
            {
                var queryParams = new Dictionary<string, object>();
                var whereClause = BuildWhereClause(filter, queryParams);
                var sql = string.Format(Sql, whereClause, BuildSortingClause(filter), BuildLimitClause(filter));

                return new SecurityEventCollectionResult
                {
                    Entities = connection.Query<SecurityEventDto>(sql, queryParams).Select(MapEntity),
                    Count = connection.Query<int>(string.Format(CountSql, whereClause), queryParams).FirstOrDefault()
                };
            }
        }

        /// <summary>
        /// authenticationFailedEvent is always inserted first. A threshold of 0 records
        /// multipleInvalidInputPasswordEvent unconditionally. Otherwise the count runs after the
        /// insert inside the same transaction, so the new event counts when it matches the filter.
        /// For example, with a threshold of 3 and two earlier matches the count is 3, and the
        /// second event is written. Both inserts commit together.
        /// </summary>
        public void CheckInvalidPasswordCount(SecurityEventFilter filter, int invalidPasswordCount, SecurityEvent multipleInvalidInputPasswordEvent, SecurityEvent authenticationFailedEvent)
        {
            using (var connection = ConnectionFactory.OpenDbConnection())
            using (var transaction = connection.OpenTransaction())
            {
                connection.InsertParam(UnmapEntity(authenticationFailedEvent));
                if (invalidPasswordCount == 0)
                {
                    
                    connection.InsertParam(UnmapEntity(multipleInvalidInputPasswordEvent));
                    
                }
                else
                {
                    var queryParams = new Dictionary<string, object>();
                    var whereClause = BuildWhereClause(filter, queryParams);
                    var lastCount = connection.Query<int>(string.Format(CountSql, whereClause), queryParams).FirstOrDefault();
                    if (lastCount >= invalidPasswordCount)
                    {
                        connection.InsertParam(UnmapEntity(multipleInvalidInputPasswordEvent));
                        
                    }
                }
                
                transaction.Commit();
            }
        }

        /// <summary>
        /// Adds one condition per set filter field and stores each parameter under its placeholder
        /// name without the @. Conditions are joined with AND, and when nothing is set the result
        /// is empty, so the templates get no WHERE at all.
        /// </summary>
        private static string BuildWhereClause(SecurityEventFilter filter, IDictionary<string, object> queryParams)
        {
            var sb = new Collection<string>();

            // Date bounds compare calendar days and include both ends, so the DateEnd day matches
            // at any time of day.
            if (filter.DateBegin.HasValue)
            {
                sb.Add("se.timestamp::date >= @DateBegin::date");
                queryParams.Add(nameof(filter.DateBegin), filter.DateBegin.Value.ToString("yyyy-MM-dd"));
            }

            if (filter.DateEnd.HasValue)
            {
                sb.Add("se.timestamp::date <= @DateEnd::date");
                queryParams.Add(nameof(filter.DateEnd), filter.DateEnd.Value.ToString("yyyy-MM-dd"));
            }

            if (filter.TimeBegin.HasValue)
            {
                sb.Add("se.timestamp::time >= @TimeBegin::time");
                // The bound is inclusive so that the given second itself matches:
                // 10:00:00 becomes ">= 10:00:00".
                queryParams.Add(nameof(filter.TimeBegin), filter.TimeBegin.Value.ToString("hh\\:mm\\:ss"));
            }

            if (filter.TimeEnd.HasValue)
            {
                sb.Add("date_trunc('second', se.timestamp)::time <= @TimeEnd::time");
                // In the same way, the whole end second is included, so events during 18:00:00 match.
                queryParams.Add(nameof(filter.TimeEnd), filter.TimeEnd.Value.ToString("hh\\:mm\\:ss"));
            }

            if (filter.EventTypes != null && filter.EventTypes.Any())
            {
                // Two types give "se.eventtype IN (@EventType0,@EventType1)". Each value is passed
                // as its ToString() text.
                var eventTypes = string.Join(",", Enumerable.Range(0, filter.EventTypes.Length).Select(i => $"@EventType{i}"));
                sb.Add($"se.eventtype IN ({eventTypes})");
                for (var i = 0; i < filter.EventTypes.Length; i++)
                {
                    queryParams.Add($"EventType{i}", filter.EventTypes[i].ToString());
                }
            }

            if (!string.IsNullOrEmpty(filter.IpAddress))
            {
                // With SearchFailedAuth the address must match exactly after trimming and
                // lowercasing. Otherwise it is a case-insensitive substring match, so "10.0"
                // becomes "%10.0%".
                if (filter.SearchFailedAuth)
                {
                    sb.Add($"(LOWER(se.ipaddress) = @IpAddress)");
                    queryParams.Add(nameof(filter.IpAddress), filter.IpAddress.Trim().ToLower());
                }
                else
                {
                    sb.Add($"(LOWER(se.ipaddress) like lower(@IpAddress))");
                    queryParams.Add(nameof(filter.IpAddress), "%" + filter.IpAddress.Trim() + "%");
                }
            }

            if (!string.IsNullOrEmpty(filter.SystemUserLogin))
            {
                if (filter.SearchFailedAuth)
                {
                    sb.Add($"(LOWER(se.systemuserlogin) = @SystemUserLogin)");
                    queryParams.Add(nameof(filter.SystemUserLogin), filter.SystemUserLogin.Trim().ToLower());
                }
                else
                {
                    sb.Add($"(LOWER(se.systemuserlogin) like lower(@SystemUserLogin))");
                    queryParams.Add(nameof(filter.SystemUserLogin), "%" + filter.SystemUserLogin.Trim() + "%");
                }
            }

            if (filter.NodeIds != null && filter.NodeIds.Any())
            {
                var nodeIdParameters = string.Join(",", Enumerable.Range(0, filter.NodeIds.Length).Select(i => $"@NodeId{i}"));
                // Node ids are compared as text, and events with a null nodeid also match whenever
                // any node is selected.
                sb.Add($"(se.nodeid::text IN ({nodeIdParameters}) OR se.nodeid IS NULL)");
                for (var i = 0; i < filter.NodeIds.Length; i++)
                {
                    queryParams.Add($"NodeId{i}", $"{filter.NodeIds[i]}");
                }
            }
            
            if (filter.OnlyNotPrivate)
            {
                sb.Add("se.isprivate = false");
            }

            if (filter.TimeStampBegin.HasValue)
            {
                // Compares the full timestamp to the second in 24-hour form, unlike the separate
                // date and time bounds above.
                sb.Add("se.timestamp >= @TimeStampBegin::timestamp");
                queryParams.Add(nameof(filter.TimeStampBegin), filter.TimeStampBegin.Value.ToString("yyyy-MM-dd HH:mm:ss"));
            }

            return sb.Count > 0
                ? "WHERE " + string.Join(" AND ", sb)
                : string.Empty;
        }

        /// <summary>
        /// Maps the column name to an expression with a {0} slot for the direction. Only the
        /// primary key takes that direction, while the tie-breakers stay newest first. A null or
        /// unknown name falls back to the "Date" ordering.
        /// </summary>
        private static string BuildSortingClause(SecurityEventFilter filter)
        {
            string sqlSort;
            switch (filter.SortColumn)
            {
                case "Date":
                    sqlSort = "se.timestamp::date {0}, se.timestamp::time {0}";
                    break;
                case "Time":
                    sqlSort = "se.timestamp::time {0}, se.timestamp::date desc";
                    break;
                case "Type":
                    sqlSort = "se.sortorder {0}, se.timestamp::date desc, se.timestamp::time desc";
                    break;
                case "IpAddress":
                    // NULLIF turns the '-' placeholder into null and COALESCE turns null into '',
                    // so '-', empty and missing values sort together.
                    sqlSort = "COALESCE(NULLIF(se.ipaddress, '-'), '') {0}, se.timestamp::date desc, se.timestamp::time desc";
                    break;
                case "Login":
                    sqlSort = "COALESCE(NULLIF(se.systemuserlogin, '-'), '') {0}, se.timestamp::date desc, se.timestamp::time desc";
                    break;
                case "NodeName":
                    sqlSort = "COALESCE(NULLIF(n.localnodedistributionlabel, '-'), '') {0}, se.timestamp::date desc, se.timestamp::time desc";
                    break;
                default:
                    sqlSort = "se.timestamp::date {0}, se.timestamp::time {0}";
                    break;
            }

            // A null SortAsc sorts ascending.
            var sortDir = filter.SortAsc == null || filter.SortAsc.Value ? "asc" : "desc";
            return "ORDER BY " + String.Format(sqlSort, sortDir);
        }

        /// <summary>
        /// Paging needs both PageSize and CurrentPage. CurrentPage is 1-based, so page 3 of size 20
        /// gives "OFFSET 40 ROWS FETCH NEXT 20 ROWS ONLY". Without both values, every matching row
        /// is returned.
        /// </summary>
        private static string BuildLimitClause(SecurityEventFilter filter)
        {
            if (filter.PageSize != null)
            {
                if (filter.CurrentPage != null)
                {
                    return string.Format("OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY", (filter.CurrentPage.Value - 1) * filter.PageSize.Value, filter.PageSize.Value);
                }
            }

            return string.Empty;
        }
    }
}
