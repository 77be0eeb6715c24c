/*
 * Looks up the courses active on a catalogue node, limited to a given set of material ids. Both
 * public methods run the same SQL text from SQLForCourseList. One reads back only the ids. The
 * other adds material columns, lets Entity Framework map the rows onto Course, and then fills each
 * course's area name and icon class from the MaterialBranchAreaProvider cache, which gives the
 * default area until that cache is loaded.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Repositories;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Calvanex.Exam.Dal.Ef.CalvanexCatalogue
{
    public class CourseRepository : ICourseRepository
    {
        private readonly CalvanexCatalogueDbContext _context;

        public CourseRepository(CalvanexCatalogueDbContext context)
        {
            _context = context;
        }

        public async Task<ICollection<Guid>> GetPersonalMaterialIdsAsync(Guid nodeId, ICollection<Guid> ids)
        {
            var col = new List<Guid>();
            using (var command = _context.Database.GetDbConnection().CreateCommand())
            {
                await _context.Database.OpenConnectionAsync().ConfigureAwait(false);

                command.CommandText = SQLForCourseList(nodeId, ids);
                using var result = await command.ExecuteReaderAsync().ConfigureAwait(false);
                while (await result.ReadAsync().ConfigureAwait(false))
                {
                    // Called with no extra fields, so each row holds only UniqueId and
                    // MaterialbranchArea; the id is read by column name.
                    col.Add((Guid)result["UniqueId"]);
                }
            }

            return col;
        }

        public async Task<ICollection<Course>> GetPersonalCoursesAsync(Guid nodeId, ICollection<Guid> ids)
        {
            // The extra columns, together with UniqueId, supply what the mapped Course properties
            // read through the column names set in CourseConfiguration. AsNoTracking keeps these
            // rows out of the change tracker.
            var col = await _context.Set<Course>()
                .FromSqlRaw(SQLForCourseList(nodeId, ids, new string[]{
                    "m.Code",
                    "m.Name",
                    "m.FileName",
                    "m.IsQuestionnaire"}))
                .AsNoTracking()
                .ToListAsync().ConfigureAwait(false);
            foreach (var c in col)
            {
                (c.AreaName, c.AreaImgClass) = MaterialBranchAreaProvider.GetAreaInfo(c.Id);
            }
            return col;
        }

        /// <summary>
        /// Returns SQL query for all courses ids and areas available on the node by node id
        /// </summary>
        private string SQLForCourseList(Guid nodeId, ICollection<Guid> ids, params string[] fields)
        {
            var sbFields = new StringBuilder("");
            foreach (var field in fields)
            {
                // Each field gets a leading comma so it follows the MaterialbranchArea column; for
                // m.Code and m.Name the text is ", m.Code, m.Name".
                sbFields.Append($", {field}");
            }
            return $@"
SELECT DISTINCT
	b.UniqueId,
    coalesce(b.materialbrancharea, '-') as MaterialbranchArea
    {sbFields}
FROM ""CalvanexCatalogue"".Branches b
INNER JOIN ""CalvanexCatalogue"".ActiveMaterialsOnNodes amon
    ON amon.MaterialUniqueId = b.UniqueId
INNER JOIN ""CalvanexCatalogue"".Materials m
    ON amon.ConcreteMaterialId = m.Id
WHERE
    amon.IsTurnedOn = true AND
    b.Type<> 'ContainerBranch' AND
    amon.NodeId = '{nodeId}' AND
    m.CourseTicketsCount > 0 AND
    (b.Type = 'MaterialBranch'
        OR b.UserMaterialBranchCreatorNodeId = '{nodeId}'
        OR b.UserMaterialBranchIsSharedGlobally = true) AND
    b.CatalogueType = 'Course' AND
    amon.MaterialUniqueId IN {SQLForInArguments(ids)}";
        }

        private string SQLForInArguments(ICollection<Guid> collection)
        {
            var sbInArguments = new StringBuilder("(");
            int i = 1;
            foreach (var guid in collection)
            {
                // The closing parenthesis goes only on the last item: for two ids, i is 1 and then
                // 2, giving ('g1','g2').
                sbInArguments.Append(i >= collection.Count ? $"'{guid}')" : $"'{guid}',");
                ++i;
            }
            return sbInArguments.ToString();
        }
    }
}
