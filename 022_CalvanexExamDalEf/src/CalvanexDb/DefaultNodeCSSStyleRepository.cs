/*
 * Builds a DefaultNodeCSSStyle snapshot from three key-value setting rows: the LMS style text and
 * the flags for hiding the exam and preparation buttons. One untracked query fetches the rows.
 * Missing values then become empty strings, and the flag texts are turned into booleans.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Exam.Domain.Repositories;
using Calvanex.Exam.Domain.ValueObjects;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Calvanex.Exam.Dal.Ef.CalvanexDb
{
    /// <summary>
    /// Reads the LMS page style and button-visibility settings from the fixed "Calvanex" schema. It
    /// does not use a per-call scope.
    /// </summary>
    public class DefaultNodeCSSStyleRepository : IDefaultNodeCSSStyleRepository
    {
        private readonly DbContextOptions<CalvanexNodeDbContext> _dbContextOptions;

        public DefaultNodeCSSStyleRepository(DbContextOptions<CalvanexNodeDbContext> dbContextOptions)
        {
            _dbContextOptions = dbContextOptions;
        }

        public async Task<DefaultNodeCSSStyle> GetAsync()
        {
            // The context is disposed when the block ends, after the rows have been loaded into a
            // list.
            using (var context = new CalvanexNodeDbContext(_dbContextOptions, "Calvanex"))
            {
                // A key that is absent from the table just yields fewer rows, and no row is
                // required.
                var kvs = await context.Set<Domain.Entities.KVPartition>()
                    .Where(e => e.Id == Consts.LmsCSSKey
                        || e.Id == Consts.LmsHideExamButtonKey
                        || e.Id == Consts.LmsHidePrepareButtonKey)
                    .AsNoTracking()
                    .ToListAsync();

                return new DefaultNodeCSSStyle
                {
                    Timestamp = DateTime.Now,
                    LmsCss = kvs.GetValueOrDefault(Consts.LmsCSSKey),
                    HideExamButton = TryBooleanParse(kvs.GetValueOrDefault(Consts.LmsHideExamButtonKey)),
                    HidePrepareButton = TryBooleanParse(kvs.GetValueOrDefault(Consts.LmsHidePrepareButtonKey))
                };
            }
        }

        /// <summary>
        /// Returns false for anything bool.TryParse rejects, including the empty string given for a
        /// missing key. For example, "True" and "false" parse, while "1" or "yes" give false.
        /// </summary>
        private static bool TryBooleanParse(string value)
        {
            if (bool.TryParse(value, out var result))
            {
                return result;
            }

            return false;
        }
    }
}
