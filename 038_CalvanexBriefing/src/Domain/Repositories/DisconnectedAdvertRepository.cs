/*
 * Fetches the adverts of one type that should be shown to a set of workers in a login session.
 * GetAll runs one SQL query over login results, sessions, the advert matrix view, workers and
 * adverts, and each row comes back as a single separator-joined string. Separately,
 * GetAllAdvertSubdivision loads which subdivisions each advert is restricted to. The rows are then
 * filtered in memory by subdivision and by worker creation date, and mapped to Advert objects
 * sorted by name.
 */
using Calvanex.Briefing.Domain.Entities;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Briefing.Domain.Repositories
{
    using String = System.String;

    public class DisconnectedAdvertRepository : BaseDisconnectedEntityRepository<Advert>, IReadOnlyDisconnectedEntityRepositoryWithParams<Advert, AdvertFilter>
    {
        public DisconnectedAdvertRepository(INativeDbConnection nativeDbConnection)
            : base(nativeDbConnection, String.Empty)
        {

        }


        public ICollection<Advert> GetAll(AdvertFilter @params)
        {
            // The advert type is turned into text by interpolation and its single quotes are
            // doubled, so the value can sit inside the quoted literal in the WHERE clause.
            string advertType = $"{@params.AdvertType}".Replace("'", "''");
            // ReSharper disable once StringLiteralTypo
            string sql = $@"
SELECT (
    am.AdvertId || '{StringSeparator}' || 
    w.SubdivisionId || '{StringSeparator}' || 
    w.CreateDate || '{StringSeparator}' || 
    a.UploadDate || '{StringSeparator}' ||
    a.ForAllWolkers || '{StringSeparator}' ||
    a.Name || '{StringSeparator}' ||
    a.Path || '{StringSeparator}' ||
    a.PassUntil || '{StringSeparator}' ||
    a.IsActive
) AS Value 
FROM LoginResult AS lr
INNER JOIN Session AS s ON lr.SessionId = s.Id
INNER JOIN view_AdvertMatrix AS am ON lr.WorkerId = am.WorkerId
INNER JOIN Worker AS w ON am.WorkerId = w.Id
INNER JOIN Advert AS a ON am.AdvertId = a.Id
WHERE lr.WorkerId IN ({String.Join(",", @params.WorkerIds)})  
      AND lr.SessionId = {@params.SessionId} 
      AND ((am.IsPassed = false AND a.PassUntil <= '{@params.EndDate.ToString("yyyy-MM-dd HH:mm:ss")}') OR s.IsAnonymous = true) 
      AND am.AdvertType = '{advertType}';";
            // This query runs before the main query, and ToDictionary builds the map at once. The
            // lazy LINQ chain below only runs at ToList, and it reads this map for every row.
            var subdivisionsByAdvert = GetAllAdvertSubdivision();


            var ennumerable = this._nativeDbConnection.GetEnumerable(sql)
                .Select(SplitEntityOnProperties)
                .Select(e => new
                {
                    AdvertId = int.Parse(e[0]),
                    WorkerSubdivisionId = int.Parse(e[1]),
                    AdvertForAllWolkers = e[4] == "true",
                    WorkerCreateDate = DateTime.Parse(e[2]),
                    AdvertUploadDate = DateTime.Parse(e[3]),
                    Properties = e
                });

            // Adverts with no subdivision rows are kept for every worker. Otherwise the worker's
            // subdivision must be in the list: with {3,5}, a worker in subdivision 4 is dropped.
            // When ForAllWolkers is false, the advert is kept only if the worker was created no
            // later than the upload date. Rows are not de-duplicated, so each matching worker row
            // yields its own Advert.
            return ennumerable
                .Where(e => !subdivisionsByAdvert.ContainsKey(e.AdvertId) || subdivisionsByAdvert[e.AdvertId].Contains(e.WorkerSubdivisionId))
                .Where(e => e.AdvertForAllWolkers || (!e.AdvertForAllWolkers && e.WorkerCreateDate <= e.AdvertUploadDate))
                .Select(e => new Advert
                {
                    Id = e.AdvertId,
                    Name = e.Properties[5],
                    Path = e.Properties[6],
                    IsActive = e.Properties[8] == "true",
                    ForAllWolkers = e.AdvertForAllWolkers,
                    Type = @params.AdvertType,
                    PassUntil = DateTime.Parse(e.Properties[7])
                }).OrderBy(i => i.Name).ToList();
        }

        private IDictionary<int, int[]> GetAllAdvertSubdivision()
        {
            string sql = $@"
SELECT (AdvertId || '{StringSeparator}' || STRING_AGG(SubdivisionId::text, ',')) AS Value 
FROM Advert___Subdivision
GROUP BY AdvertId;";
            // Each row has the form "AdvertId<separator>3,5". For example, advert 12 restricted to
            // subdivisions 3 and 5 becomes {12: [3, 5]}. GROUP BY gives one row per advert, so
            // ToDictionary never meets a duplicate key.
            return this._nativeDbConnection.GetEnumerable(sql)
                .Select(SplitEntityOnProperties)
                .Select(e => new
                {
                    AdvertId = int.Parse(e[0]),
                    SubdivisionIds = e[1].Split(new[] { "," }, System.StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray(),
                    Properties = e
                }).ToDictionary(e => e.AdvertId, e => e.SubdivisionIds);
        }
    }
}
