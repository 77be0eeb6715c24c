/*
 * Reads and inserts course records in the CachedCourses table. GetAll can narrow rows with an
 * ILIKE pattern over code and name. It reads each row as one concatenated text value and parses
 * nine parts back into CachedCourseSchema. Insert binds every column as a parameter and writes the
 * generated key onto each entity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALNOTIX.Core.Data;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
	public class DisconnectedCachedCourseRepository : BaseDisconnectedEntityRepository<CachedCourseSchema>,
        IReadOnlyDisconnectedEntityRepository<CachedCourseSchema>,
        IDisconnectedEntityRepositoryWithInsert<CachedCourseSchema>
    {
        public DisconnectedCachedCourseRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "CachedCourses")
        {
        }

        public ICollection<CachedCourseSchema> GetAll(params object[] @params)
        {
            string whereSection = string.Empty;

            foreach (var param in @params)
            {
                // Only non-empty strings count. Each one replaces the previous clause, so with
                // several search strings only the last applies.
                if (!(param is string searchString) || string.IsNullOrEmpty(searchString))
                {
                    continue;
                }
                // The search text is used as the ILIKE pattern itself, so the caller supplies any
                // % wildcards. Matching ignores case.
                whereSection = $" WHERE COALESCE(Code::text || ' ') || Name::text ILIKE '{EscapeLiteral(searchString)}'";
            }

            // A NULL Code becomes the marker 'empty', which the parser turns back into null. The
            // nine parts must keep this order because they are read by index 0 to 8.
            var query = $@"
SELECT (
	Id || '#*#' ||
	COALESCE(Code::text, 'empty') || '#*#' ||
	FileName || '#*#' ||
    Name || '#*#' ||
    UniqueId || '#*#' ||
    Version || '#*#' ||
    Checksum || '#*#' ||
    IsCommercial || '#*#' ||
    MaxErrors
    ) AS Value
FROM {_table} {whereSection};";

            return _nativeDbConnection.GetList(query)
                .Select(e =>
                {
                    var p = SplitEntityOnProperties(e);
                    // IsCommercial arrives as PostgreSQL's boolean text, so only the exact text
                    // 'true' maps to true.
                    return new CachedCourseSchema()
                    {
                        Id = int.Parse(p[0]),
                        Code = p[1] != "empty" ? p[1] : null,
                        FileName = p[2],
                        Name = p[3],
                        UniqueId = Guid.Parse(p[4]),
                        Version = int.Parse(p[5]),
                        Checksum = p[6],
                        IsCommercial = p[7] == "true",
                        MaxErrors = int.Parse(p[8])
                    };
                }).ToList();
        }

        public void Insert(params CachedCourseSchema[] entities)
        {
            var query = $@"
INSERT INTO {_table} (Code, FileName, Name, UniqueId, Version, Checksum, IsCommercial, MaxErrors, HasTickets) 
VALUES (@code, @filename, @name, @uniqueid, @version, @checksum, @iscommercial, @maxerrors, @hastickets) RETURNING id;";

            foreach (var entity in entities)
            {
                var arguments = new Dictionary<string, object>
                {
                    {"@code", !string.IsNullOrWhiteSpace(entity.Code) ? entity.Code : string.Empty},
                    {"@filename", entity.FileName},
                    {"@name", entity.Name},
                    {"@uniqueid", entity.UniqueId},
                    {"@version", entity.Version},
                    {"@checksum", entity.Checksum},
                    {"@iscommercial", entity.IsCommercial},
                    {"@maxerrors", entity.MaxErrors},
                    {"@hastickets", entity.HasTickets}
                };

                // The key returned by RETURNING id replaces the entity's Id, one round trip per
                // entity.
                entity.Id = _nativeDbConnection.UniqueResult(query, arguments);
            }
        }

        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
