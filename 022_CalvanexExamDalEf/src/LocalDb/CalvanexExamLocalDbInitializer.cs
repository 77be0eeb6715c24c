/*
 * Creates the local exam database objects on first use. EnsureCreatedAsync creates a new database
 * when there is none. When the database already exists, information_schema is checked for the exam
 * schema, and the generated create script runs only if that schema is missing.
 */
using System.Data.Common;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;

namespace Calvanex.Exam.Dal.Ef.LocalDb
{
    public class CalvanexExamLocalDbInitializer
    {
        private static readonly string CheckSchemaExistsSqlFormat = @"
select 1
from information_schema.schemata
where schema_name = '{0}' and schema_name NOT IN ('pg_catalog', 'information_schema');";

        private readonly DbContextOptions<CalvanexExamLocalDbContext> _dbContextOptions;

        public CalvanexExamLocalDbInitializer(DbContextOptions<CalvanexExamLocalDbContext> options)
        {
            _dbContextOptions = options;
        }

        public async Task InitializeIfNeededAsync()
        {
            using var context = new CalvanexExamLocalDbContext(_dbContextOptions);

            // True means Entity Framework created the database or its tables. False means tables
            // already existed, possibly only in other schemas, so the schema check follows.
            if (await context.Database.EnsureCreatedAsync())
            {
                return;
            }

            await context.Database.OpenConnectionAsync().ConfigureAwait(false);
            using var command = context.Database.GetDbConnection().CreateCommand();
            command.CommandText = string.Format(CheckSchemaExistsSqlFormat, CalvanexExamLocalDbContext.SchemaName);
            using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
            {
                if (reader.Read() && !reader.IsDBNull(0))
                {
                    return;
                }
            }

            command.CommandText = context.Database.GenerateCreateScript();
            await command.ExecuteNonQueryAsync().ConfigureAwait(false);
        }
    }
}
