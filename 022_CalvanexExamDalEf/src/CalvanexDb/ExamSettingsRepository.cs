/*
 * Reads exam settings and exam duration for one schema, and each call opens its own context with
 * that schema. Settings come through EF from a raw query that picks the profile's settings row or
 * falls back to the default LMS group's. Duration is read with a plain ADO.NET command. Both
 * locate the default group through GroupRepository's subquery on the setting table.
 */
using Microsoft.EntityFrameworkCore;
using Calvanex.Exam.Domain.Repositories;
using Calvanex.Exam.Domain.ValueObjects;
using System.Threading.Tasks;

namespace Calvanex.Exam.Dal.Ef.CalvanexDb
{
    /// <summary>
    /// Репозиторий для чтения настроек экзамена
    /// </summary>
    public class ExamSettingsRepository : IExamSettingsRepository
    {
        private DbContextOptions<CalvanexNodeDbContext> _dbContextOptions;

        public ExamSettingsRepository(DbContextOptions<CalvanexNodeDbContext> dbContextOptions)
        {
            _dbContextOptions = dbContextOptions;
        }

        /// <inheritdoc />
        public async Task<ExamSettings> GetLmsExamSettingsAsync(string scope, int profileId = 0)
        {
            using (var context = new CalvanexNodeDbContext(_dbContextOptions, scope))
            {
                // FirstOrDefaultAsync gives null when neither the profile nor the default group
                // points at a settings row.
                return await context.Set<ExamSettings>()
                    .FromSqlRaw(SQLForLmsExamSetting(scope, profileId))
                    .AsNoTracking()
                    .FirstOrDefaultAsync()
                    .ConfigureAwait(false);
            }
        }

        /// <inheritdoc />
        public async Task<int> GetDurationOfExamAsync(string scope)
        {
            using (var context = new CalvanexNodeDbContext(_dbContextOptions, scope))
            {
                var result = 0;

                // GetDbConnection hands back the connection without opening it, so it is opened
                // before the command runs.
                await context.Database.OpenConnectionAsync().ConfigureAwait(false);
                using (var command = context.Database.GetDbConnection().CreateCommand())
                {
                    command.CommandText =
                        $"SELECT durationofexam FROM \"{GroupRepository.EscapeIdentifier(scope)}\".group WHERE Id = ({GroupRepository.SQLForLmsDefaultGroup(scope)})";

                    using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
                    {
                        // The result stays 0 when the subquery finds no default group row.
                        while (await reader.ReadAsync().ConfigureAwait(false))
                        {
                            result = (int)reader[0];
                        }
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Формирование строки запроса для получения настроек прохождения программы обучения в LMS
        /// </summary>
        /// <param name="schema">Схема БД Олимп</param>
        /// <param name="profileId">Идентификатор отобранного профиля обучения</param>
        /// <returns>Строка запроса для получения настроек прохождения программы обучения в LMS</returns>
        private string SQLForLmsExamSetting(string schema, int profileId = 0)
        {
            var escapedSchema = GroupRepository.EscapeIdentifier(schema);
            // The first branch matches the profile's own settings id. The second takes the default
            // group's settings id only when no profile with this id has a non-null one. For
            // profile 7 with settings 3, row 3 matches. For profile 7 with a NULL id, or profileId
            // 0 with no such profile, the count is 0 and the default group's row matches instead.
            return
                $"SELECT es.* FROM \"{escapedSchema}\".examsettings es\r\n\t        where (select p.examsettingsid " +
                $" from \"{escapedSchema}\".profile p where p.id = {profileId}) = es.id \r\n\t\t    or ((\r\n       " +
                $"             select g.examsettingsid " +
                $" from \"{escapedSchema}\".\"group\" g where g.id = ({GroupRepository.SQLForLmsDefaultGroup(schema)})) = es.id " +
                $"\r\n\t\t\t\t    and \r\n\t\t\t\t    (select count(*) " +
                $" from \"{escapedSchema}\".profile p where p.id = {profileId} and p.examsettingsid is not null) = 0\r\n\t\t\t    )";
        }
    }
}
