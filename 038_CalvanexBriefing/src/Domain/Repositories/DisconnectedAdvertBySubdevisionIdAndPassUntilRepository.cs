/*
 * Counts, per advert, the workers who have not yet passed it and whose advert deadline is on or
 * before a given end date. One SQL query joins the advert matrix view with workers and adverts and
 * returns each row packed into a single '#*#'-joined text value. GetAll splits these with the
 * inherited SplitEntityOnProperties, filters rows in memory against the advert-to-subdivision map
 * from GetAllAdvertSubdivision, and groups them by advert into AdvertView results.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.Views;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Briefing.Domain.Repositories
{
    public class DisconnectedAdvertBySubdevisionIdAndPassUntilRepository : BaseDisconnectedEntityRepository<AdvertView>, IReadOnlyDisconnectedEntityRepositoryWithParams<AdvertView, AdvertViewModelFilter>
    {
        public DisconnectedAdvertBySubdevisionIdAndPassUntilRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, "view_AdvertMatrix")
        {
        }

        public ICollection<AdvertView> GetAll(AdvertViewModelFilter @params)
        {
            // The fields are packed in a fixed order, and their positions 0 to 7 are the indexes
            // parsed below, so any change to the concatenation needs the same change in the
            // parsing.
            var sql = $@"
SELECT (
    am.AdvertId || '#*#' || 
    w.SubdivisionId || '#*#' || 
    w.CreateDate || '#*#' || 
    a.UploadDate || '#*#' || 
    a.ForAllWolkers || '#*#' || 
    a.Name || '#*#' || 
    a.PassUntil || '#*#' || 
    a.Type
) AS Value 
FROM view_AdvertMatrix AS am
INNER JOIN Worker AS w ON am.WorkerId = w.Id
INNER JOIN Advert AS a ON am.AdvertId = a.Id
WHERE am.IsPassed = false 
  AND w.IsTemporarilyAbsent = false
  AND a.PassUntil <= '{@params.EndDate.ToString("yyyy-MM-dd HH:mm:ss")}'";

            // Optional conditions are appended only when set, and the closing semicolon is added
            // after them.
            if (@params.AdvertType.HasValue)
                sql = $"{sql} AND am.AdvertType = '{@params.AdvertType}'";

            if (@params.SubdivisionId.HasValue)
                sql = $"{sql} AND w.SubdivisionId = {@params.SubdivisionId}";
            sql = $"{sql};";
            
            // Loaded before the main query is read so the in-memory subdivision check below can
            // look up each advert.
            var advertsSubdivisionIdsByAdvert = GetAllAdvertSubdivision();

            // An advert with no Advert___Subdivision rows applies to every subdivision; otherwise
            // the worker's subdivision must be in its list. An advert not marked for all workers
            // counts only workers created on or before its upload date, so a worker created after
            // the upload is dropped. The flag is compared with the text "true".
            return _nativeDbConnection.GetEnumerable(sql)
                .Select(SplitEntityOnProperties)
                .Select(e => new
                {
                    AdvertId = int.Parse(e[0]),
                    WorkerSubdivisionId = int.Parse(e[1]),
                    AdvertForAllWolkers = e[4]=="true",
                    WorkerCreateDate = DateTime.Parse(e[2]),
                    AdvertUploadDate = DateTime.Parse(e[3]),
                    Properties = e
                })
                .Where(e => !advertsSubdivisionIdsByAdvert.ContainsKey(e.AdvertId) || advertsSubdivisionIdsByAdvert[e.AdvertId].Contains(e.WorkerSubdivisionId))
                .Where(e =>
                    e.AdvertForAllWolkers ||
                    !e.AdvertForAllWolkers && e.WorkerCreateDate <= e.AdvertUploadDate)
                .GroupBy(e=>e.AdvertId)
                .Select(g =>
                {
                    // Rows in one group share the advert fields, so the first row supplies name,
                    // deadline and type, and the group size is the count of workers who have not
                    // passed yet.
                    var f = g.First();
                    return new AdvertView
                    {
                        Name = f.Properties[5],
                        NotPassedYetWorkersCount = g.Count(),
                        PassUntil = DateTime.Parse(f.Properties[6]).ToShortDateString(),
                        Type = (AdvertType)Enum.Parse(typeof(AdvertType), f.Properties[7])
                    };
                }).ToList();
        }

        /// <summary>
        /// Maps each advert id to its subdivision ids. STRING_AGG collapses an advert's rows into
        /// one comma list, so "7#*#3,5" becomes 7 → [3, 5]. Adverts that are absent from the table
        /// get no key.
        /// </summary>
        private IDictionary<int, int[]> GetAllAdvertSubdivision()
        {
            var sql = @"
SELECT (AdvertId || '#*#' || STRING_AGG(SubdivisionId::text, ',')) AS Value 
FROM Advert___Subdivision
GROUP BY AdvertId;";
            return _nativeDbConnection.GetEnumerable(sql)
                .Select(SplitEntityOnProperties)
                .ToDictionary(e=>int.Parse(e[0]), e=>e[1].Split(",", StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray());
        }
    }
}
