/*
 * Builds the LmsContext for one schema from eight key-value setting rows fetched in one untracked
 * query. The user-mapping settings, UI locale and exam start status are copied as text, and a
 * missing key gives an empty string. A fresh work-place token is added to the result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Calvanex.Exam.Domain.Entities;
using Calvanex.Exam.Domain.Repositories;
using Calvanex.Exam.Domain.ValueObjects;

namespace Calvanex.Exam.Dal.Ef.CalvanexDb
{
    /// <summary>
    /// Реализация репозитория контента
    /// </summary>
    public class LmsContextRepository : ILmsContextRepository
    {
        private DbContextOptions<CalvanexNodeDbContext> _dbContextOptions;

        /// <summary>
        /// Конструктор репозитория
        /// </summary>
        /// <param name="dbContextOptions">Контексные настройки EF</param>
        public LmsContextRepository(DbContextOptions<CalvanexNodeDbContext> dbContextOptions)
        {
            _dbContextOptions = dbContextOptions;
        }

        /// <summary>
        /// Метод чтения контекста интеграции в LMS
        /// </summary>
        public async Task<LmsContext> GetAsync(string scope)
        {
            // The scope is used as the schema name, so each call reads that schema's setting table
            // through a model cached for it.
            using (var context = new CalvanexNodeDbContext(_dbContextOptions, scope))
            {
                // The keys in this filter must match the keys read below; a key that is read but
                // never fetched always comes back empty.
                var kv = await context.Set<KVPartition>()
                    .Where(e =>
                        e.Id == Consts.LmsContextLoginKey || e.Id == Consts.LmsContextPersonnelNumberKey
                                                          || e.Id == Consts.LmsContextFullNameKey
                                                          || e.Id == Consts.LmsContextEmailKey
                                                          || e.Id == Consts.LmsContextOrganizationKey
                                                          || e.Id == Consts.LmsContextPositionKey
                                                          || e.Id == Consts.LmsUILocaleKey
                                                          || e.Id == Consts.SetExamStartStatus)
                    .AsNoTracking()
                    .ToListAsync();

                // No row has to exist, so an empty table yields an LmsContext whose text fields
                // are all "". WorkPlaceToken is a new Guid on every call, so two calls for the
                // same scope return different tokens.
                return new LmsContext
                {
                    Login = kv.GetValueOrDefault(Consts.LmsContextLoginKey),
                    PersonnelNumber = kv.GetValueOrDefault(Consts.LmsContextPersonnelNumberKey),
                    FullName = kv.GetValueOrDefault(Consts.LmsContextFullNameKey),
                    Email = kv.GetValueOrDefault(Consts.LmsContextEmailKey),
                    Organization = kv.GetValueOrDefault(Consts.LmsContextOrganizationKey),
                    Position = kv.GetValueOrDefault(Consts.LmsContextPositionKey),
                    UILocale = kv.GetValueOrDefault(Consts.LmsUILocaleKey),
                    WorkPlaceToken = Guid.NewGuid(),
                    SetExamStartStatus = kv.GetValueOrDefault(Consts.SetExamStartStatus),
                };
            }
        }
    }
}
