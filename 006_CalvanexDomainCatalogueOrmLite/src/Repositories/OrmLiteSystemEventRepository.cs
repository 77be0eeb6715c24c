/*
 * Stores and queries system events through OrmLite, converting between the domain SystemEvent and
 * its row types. GetAll builds a WHERE clause and named parameters from a SystemEventFilter and
 * uses them in two queries: a sorted, paged select joined to nodes and an unpaged count. It
 * returns one page with the total. Add converts the entity with UnmapEntity, which derives the
 * stored sort order from the event type, and inserts the row in a transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Filters;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Dto;
using ServiceStack.OrmLite;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public class OrmLiteSystemEventRepository : OrmLiteRepository<SystemEvent, SystemEventDto, int>, ISystemEventRepository<SystemEvent>
    {
        /// <summary>
        /// Shares its WHERE clause with Sql but has no join, so conditions may only use se columns.
        /// Count is the total across all pages.
        /// </summary>
        private const string CountSql = @"
SELECT COUNT(*)
FROM systemevents se
{0}
";

        /// <summary>
        /// The placeholders take the WHERE, ORDER BY and OFFSET/FETCH clauses in order. Events
        /// without a matching node read '-' in both node columns, and a matched node with a null
        /// label or name reads '(default)'.
        /// </summary>
        private const string Sql = @"
SELECT 
	se.id,
    se.timestamp,
    se.type,
    se.name,
    se.login,
    se.ipaddress,
    se.nodeid,
    CASE WHEN n.id IS NULL THEN '-' ELSE COALESCE(n.localnodedistributionlabel, '(default)') END AS nodename,
    CASE WHEN n.id IS NULL THEN '-' ELSE COALESCE(n.name, '(default)') END AS nodeidname
FROM
    systemevents se
LEFT OUTER JOIN 
    nodes n ON se.nodeid = n.id
{0}
{1}
{2}
";

        public OrmLiteSystemEventRepository(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        public override int Add(SystemEvent entity)
        {
            var newId = 0;
            using (var connection = ConnectionFactory.OpenDbConnection())
            using (var transaction = connection.OpenTransaction())
            {
                var dto = UnmapEntity(entity);
                connection.InsertParam(dto);
                // Taken on the same connection right after the insert and before the commit, then
                // cast to int.
                newId = (int)connection.GetLastInsertId();
                transaction.Commit();
            }

            return newId;
        }

        public SystemEventCollectionsResult GetAll(SystemEventFilter filter)
        {
            using (var connection = ConnectionFactory.OpenDbConnection())
            {
                var queryParams = new Dictionary<string, object>();
                var whereClause = BuildWhereClause(filter, queryParams);
                // The same whereClause and queryParams feed the count below, so Count ignores
                // paging. With no rows it is 0.
                var sql = string.Format(Sql, whereClause, BuildSortingClause(filter), BuildLimitClause(filter));

                return new SystemEventCollectionsResult
                {
                    Entities = connection.Query<SystemEventDto>(sql, queryParams).Select(MapEntity),
                    Count = connection.Query<int>(string.Format(CountSql, whereClause), queryParams).FirstOrDefault()
                };
            }
        }

        public override void Update(SystemEvent entity)
        {
        }

        protected override SystemEvent MapEntity(SystemEventDto dto)
        {
            return new SystemEvent
            {
                Id = dto.Id,
                Name = dto.Name,
                TimeStamp = dto.TimeStamp,
                Type = dto.Type,
                Login = dto.Login,
                IpAddress = dto.IpAddress,
                NodeId = dto.NodeId,
                NodeName = dto.NodeName,
                NodeIdName = dto.NodeIdName
            };
        }

        /// <summary>
        /// SortOrder is the numeric value of Type, which the "Type" sort in BuildSortingClause
        /// orders by.
        /// </summary>
        private static Schema.SystemEvent UnmapEntity(SystemEvent entity)
        {
            var dto = new Schema.SystemEvent
            {
                Id = entity.Id,
                TimeStamp = entity.TimeStamp,
                Type = entity.Type,
                Login = entity.Login,
                IpAddress = entity.IpAddress,
                Name = entity.Name,
                NodeId = entity.NodeId,
                SortOrder = (int)entity.Type
            };

            return dto;
        }

        /// <summary>
        /// A null or unknown column falls back to the "Date" ordering. Only the first key takes the
        /// chosen direction, and ties break newest first. "Name" breaks ties on the whole timestamp
        /// rather than on date and time separately.
        /// </summary>
        private static string BuildSortingClause(SystemEventFilter filter)
        {
            string sqlSort;
            switch (filter.SortColumn)
            {
                case "Id":
                    sqlSort = "se.id {0}, se.timestamp::date desc, se.timestamp::time desc";
                    break;
                case "Name":
                    sqlSort = "se.name {0}, se.timestamp desc";
                    break;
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
                    sqlSort = "COALESCE(NULLIF(se.ipaddress, '-'), '') {0}, se.timestamp::date desc, se.timestamp::time desc";
                    break;
                case "Login":
                    sqlSort = "COALESCE(NULLIF(se.login, '-'), '') {0}, se.timestamp::date desc, se.timestamp::time desc";
                    break;
                case "NodeName":
                    sqlSort = "COALESCE(NULLIF(n.localnodedistributionlabel, '-'), '') {0}, se.timestamp::date desc, se.timestamp::time desc";
                    break;
                default:
                    sqlSort = "se.timestamp::date {0}, se.timestamp::time {0}";
                    break;
            }

            var sortDir = filter.SortAsc == null || filter.SortAsc.Value ? "asc" : "desc";
            return "ORDER BY " + String.Format(sqlSort, sortDir);
        }

        /// <summary>
        /// Each set field adds one AND-joined condition plus a parameter stored under its
        /// placeholder name without the @. An empty result leaves the query without a WHERE.
        /// </summary>
        private static string BuildWhereClause(SystemEventFilter filter, IDictionary<string, object> queryParams)
        {
            var sb = new Collection<string>();

            // Input is lowercased, trimmed and wrapped in %, then matched against the lowercased
            // column, giving a case-insensitive substring match. Whitespace-only input is ignored.
            if (!string.IsNullOrWhiteSpace(filter.Name))
            {
                sb.Add($"(LOWER(se.name) like(@Name))");
                queryParams.Add(nameof(filter.Name), "%" + filter.Name.ToLower().Trim() + "%");
            }
            
            // A null collection makes the comparison false and skips the filter. Values are copied
            // to a list for indexing, so two types give "@Type0, @Type1", and each value is passed
            // as is.
            if (filter.Types?.Count > 0)
            {
                var types = filter.Types.ToList();
                sb.Add($"(se.type in ({string.Join(", ", Enumerable.Range(0, types.Count).Select(i => $"@Type{i}"))}))");
                for (var i = 0; i < types.Count; i++)
                {
                    queryParams.Add($"Type{i}", types[i]);
                }
            }

            if (!string.IsNullOrWhiteSpace(filter.Login))
            {
                sb.Add($"(LOWER(se.login) like(@Login))");
                queryParams.Add(nameof(filter.Login), "%" + filter.Login.ToLower().Trim() + "%");
            }

            if (filter.NodeIds?.Count > 0)
            {
                var nodeIds = filter.NodeIds.ToList();
                // Node ids are compared as text, and rows with a null nodeid never match once a
                // node is selected.
                sb.Add($"(se.nodeid::text in ({string.Join(", ", Enumerable.Range(0, nodeIds.Count).Select(i => $"@NodeId{i}"))}))");
                for (var i = 0; i < nodeIds.Count; i++)
                {
                    queryParams.Add($"NodeId{i}", nodeIds[i]);
                }
            }

            if (!string.IsNullOrWhiteSpace(filter.IpAddress))
            {
                // Only trimmed, not lowercased, so this substring match is case-sensitive.
                sb.Add($"(se.ipaddress like(@IpAddress))");
                queryParams.Add(nameof(filter.IpAddress), "%" + filter.IpAddress.Trim() + "%");
            }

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
                // Both time bounds are exclusive, while the date bounds include both ends. A
                // TimeBegin of 10:00:00 leaves out an event at exactly 10:00:00, and a TimeEnd of
                // 18:00:00 leaves out events from 18:00:00 onwards.
                sb.Add("se.timestamp::time > @TimeBegin::time");
                queryParams.Add(nameof(filter.TimeBegin), filter.TimeBegin.Value.ToString("hh\\:mm\\:ss"));
            }

            if (filter.TimeEnd.HasValue)
            {
                sb.Add("se.timestamp::time < @TimeEnd::time");
                queryParams.Add(nameof(filter.TimeEnd), filter.TimeEnd.Value.ToString("hh\\:mm\\:ss"));
            }

            return sb.Count > 0
                ? "WHERE " + string.Join(" AND ", sb)
                : string.Empty;
        }

        /// <summary>
        /// Paging applies only when PageSize and CurrentPage are both set. CurrentPage is 1-based,
        /// so page 1 of size 50 gives OFFSET 0 and FETCH NEXT 50.
        /// </summary>
        private static string BuildLimitClause(SystemEventFilter filter)
        {
            if (filter.PageSize != null)
            {
                if (filter.CurrentPage != null)
                {
                    return string.Format(
                        "OFFSET {0} ROWS FETCH NEXT {1} ROWS ONLY",
                        (filter.CurrentPage.Value - 1) * filter.PageSize.Value,
                        filter.PageSize.Value
                    );
                }
            }

            return string.Empty;
        }
    }
}
