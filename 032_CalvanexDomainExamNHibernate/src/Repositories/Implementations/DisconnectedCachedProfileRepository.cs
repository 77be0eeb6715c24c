/*
 * Loads and inserts cached exam profiles in the CachedProfiles table over a native connection.
 * GetAll packs each row into one '#*#'-separated string in SQL, optionally limited to profiles
 * that have results for given employees, and rebuilds a CachedProfileSchema from the parts by
 * position. Insert writes each entity with named parameters and stores the generated id back on
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;

namespace Calvanex.Domain.Exam.NHibernate.Repositories.Implementations
{
    public class DisconnectedCachedProfileRepository : BaseDisconnectedEntityRepository<CachedProfileSchema>,
        IReadOnlyDisconnectedEntityRepository<CachedProfileSchema>,
        IDisconnectedEntityRepositoryWithInsert<CachedProfileSchema>
    {
        public DisconnectedCachedProfileRepository(INativeDbConnection nativeDbConnection) : base(nativeDbConnection, "CachedProfiles")
        {
        }

        public ICollection<CachedProfileSchema> GetAll(params object[] @params)
        {
            var joinClause = "";
            var whereClause = "";
            // Only the first argument is used, and only when it is an IList<Guid>; anything else,
            // or no argument at all, leaves both clauses empty so every profile is returned.
            var employeeIds = @params.FirstOrDefault() as IList<Guid>;

            if (employeeIds != null)
            {
                joinClause = " JOIN profileresults pr ON pr.profileid = cp.id ";
                // Each Guid is quoted as a text literal in the IN list; the join can match several
                // results for one profile, which is why the SELECT uses DISTINCT.
                whereClause = " WHERE pr.concreteemployeeid IN (" + string.Join(", ", employeeIds.Select(e => $"'{e}'")) + ") ";
            }

            // Nullable columns are coalesced to the marker 'empty' because text concatenated with
            // NULL yields NULL, which would lose the whole row string; this also keeps every part
            // at a fixed position for the parser, which maps the marker back.
            var query = $@"
SELECT DISTINCT (
cp.Id || '#*#' || 
cp.Name || '#*#' || 
COALESCE(cp.CoursesHash::text, 'empty') || '#*#' || 
COALESCE(cp.AlternativeName::text, 'empty') || '#*#' || 
COALESCE(cp.ExamArea::text, 'empty') || '#*#' || 
cp.LastModified || '#*#' || 
COALESCE(cp.CourseLastReswitched::text, 'empty') || '#*#' || 
cp.Periodicity || '#*#' || 
cp.IsPreliminaryExamRequired || '#*#' || 
COALESCE(cp.FinalTestId::text, 'empty')
) AS Value
FROM {_table} cp
{joinClause}
{whereClause}";

            return _nativeDbConnection.GetList(query)
                .Select(entity =>
                {
                    var properties = SplitEntityOnProperties(entity);

                    // Indexes follow the concatenation order. For example, "empty" at index 9
                    // gives FinalTestId null, while "empty" at index 6 gives CourseLastReswitched
                    // default(DateTime) rather than null. IsPreliminaryExamRequired is true only
                    // for the exact text "true".
                    return new CachedProfileSchema
                    {
                        Id = int.Parse(properties[0]),
                        Name = properties[1],
                        CoursesHash = properties[2] != "empty" ? properties[2] : null,
                        AlternativeName = properties[3] != "empty" ? properties[3] : null,
                        ExamArea = properties[4] != "empty" ? properties[4] : null,
                        LastModified = DateTime.Parse(properties[5]),
                        CourseLastReswitched = properties[6] != "empty" ? DateTime.Parse(properties[6]) : default(DateTime),
                        Periodicity = int.Parse(properties[7]),
                        IsPreliminaryExamRequired = properties[8] == "true",
                        FinalTestId = properties[9] != "empty" ? (Guid?)Guid.Parse(properties[9]) : null
                    };
                })
                .ToList();
        }

        /// <summary>
        /// The statement text is built once and reused. Each entity gets its own parameter set, and
        /// the id returned by RETURNING is assigned to that entity's Id.
        /// </summary>
        public void Insert(params CachedProfileSchema[] entities)
        {
            var query = $@"
INSERT INTO {_table} 
(Name, CoursesHash, AlternativeName, ExamArea, LastModified, CourseLastReswitched, Periodicity, IsPreliminaryExamRequired, FinalTestId) 
VALUES (@name, @coursesHash, @alternativeName, @examArea, @lastModified, @courseLastReswitched, @periodicity, @isPreliminaryExamRequired, @finalTestId) 
RETURNING id;";

            foreach (var entity in entities)
            {
                var parameters = new Dictionary<string, object>
                {
                    {"@name", entity.Name},
                    {"@coursesHash", entity.CoursesHash},
                    {"@alternativeName", entity.AlternativeName},
                    {"@examArea", entity.ExamArea},
                    {"@lastModified", entity.LastModified},
                    {"@courseLastReswitched", entity.CourseLastReswitched},
                    {"@periodicity", entity.Periodicity},
                    {"@isPreliminaryExamRequired", entity.IsPreliminaryExamRequired},
                    {"@finalTestId", entity.FinalTestId}
                };
                entity.Id = _nativeDbConnection.UniqueResult(query, parameters);
            }
        }
    }
}
