using Microsoft.EntityFrameworkCore;
using Calvanex.Exam.Domain.Repositories;
using Calvanex.Exam.Domain.ValueObjects;
using System.Threading.Tasks;

namespace Calvanex.Exam.Dal.Ef.CalvanexDb
{
    /// <summary>
    /// Reads the learner group that a tenant schema marks as the LMS default.
    /// </summary>
    public class GroupRepository : IGroupRepository
    {
        private readonly DbContextOptions<CalvanexNodeDbContext> _dbContextOptions;

        public GroupRepository(DbContextOptions<CalvanexNodeDbContext> dbContextOptions)
        {
            _dbContextOptions = dbContextOptions;
        }

        /// <summary>
        /// Формирование строки запроса для получения Идентификатора группы в LMS по умполчанию
        /// </summary>
        /// <param name="schema">Схема БД Олимп</param>
        /// <returns>Строка запроса для получения идентификатора группы в LMS по умолчанию</returns>
        public static string SQLForLmsDefaultGroup(string schema)
        {
            // This is embedded as a scalar subquery, so it must return at most one row. Its Value
            // must also cast to integer, or PostgreSQL rejects the whole enclosing query. The key
            // is a constant; only the schema needs escaping.
            return $"SELECT Value::integer FROM \"{EscapeIdentifier(schema)}\".\"setting\" WHERE Id = '{Consts.ExamSettingsLmsGroupKey}'";
        }

        /// <summary>
        /// Экранирование идентификатора для подстановки в SQL-запрос в кавычках
        /// </summary>
        /// <param name="identifier">Идентификатор</param>
        /// <returns>Экранированный идентификатор</returns>
        internal static string EscapeIdentifier(string identifier)
        {
            // Doubling inner quotes keeps the name one quoted identifier, so a"b is written as
            // "a""b". Null stays null.
            return identifier?.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Метод чтения группы пользователя в группе по умолчанию в LMS
        /// </summary>
        /// <param name="scope">Скоуп</param>
        public async Task<Group> GetLmsGroupAsync(string scope)
        {
            using (var context = new CalvanexNodeDbContext(_dbContextOptions, scope))
            {
                return await context.Set<Group>()
                    .FromSqlRaw(SQLForLmsGroup(scope))
                    .AsNoTracking()
                    .FirstOrDefaultAsync()
                    .ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Метод формирует SQL-запрос для получения группы в LMS по умолчанию
        /// </summary>
        private string SQLForLmsGroup(string schema)
        {
            // FromSqlRaw needs every column mapped in GroupConfiguration, so these four must stay
            // in step with it. If no group matches, GetLmsGroupAsync returns null.
            return
                $"SELECT\r\n            Id,\r\n            Name,\r\n            AllowExam,\r\n            AllowExamPreparation"
                + $"\r\n            FROM \"{EscapeIdentifier(schema)}\".\"group\"\r\n            WHERE Id = ({SQLForLmsDefaultGroup(schema)})";
        }
    }
}
