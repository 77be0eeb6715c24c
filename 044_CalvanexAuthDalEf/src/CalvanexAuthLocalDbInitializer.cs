/*
 * Creates the auth store's tables at startup when they are absent. First it lets EF create the
 * whole database. If the database already exists, it queries the catalog for the context's schema.
 * Only when that schema is missing does it run the script EF generates from the model on the open
 * connection.
 */
using System.Data.Common;

using Microsoft.EntityFrameworkCore;

namespace Calvanex.Auth.Dal.Ef
{
    public class CalvanexAuthLocalDbInitializer
    {
        private readonly DbContextOptions<CalvanexAuthLocalDbContext> _dbContextOptions;

        private const string CheckSchemaExistsSqlFormat =
@"
select 1
from information_schema.schemata
where schema_name = '{0}' and schema_name NOT IN ('pg_catalog', 'information_schema');";

        public CalvanexAuthLocalDbInitializer(DbContextOptions<CalvanexAuthLocalDbContext> options)
        {
            _dbContextOptions = options;
        }

        public async Task InitializeIfNeededAsync()
        {
            await using var context = new CalvanexAuthLocalDbContext(_dbContextOptions);

            // EnsureCreatedAsync returns true only when it has just created the database with
            // every table, so nothing more is needed.
            if (await context.Database.EnsureCreatedAsync())
            {
                return;
            }

            // The connection is opened explicitly so that the raw schema query and the create
            // script both run on it.
            await context.Database.OpenConnectionAsync().ConfigureAwait(false);

            DbCommand? checkCommand = null;
            try
            {
                checkCommand = context.Database.GetDbConnection().CreateCommand();
                checkCommand.CommandText = string.Format(CheckSchemaExistsSqlFormat, CalvanexAuthLocalDbContext.SchemaName);

                await using (var reader = await checkCommand.ExecuteReaderAsync().ConfigureAwait(false))
                {
                    // A returned non-null row means the schema already exists, so the create
                    // script is skipped.
                    if (await reader.ReadAsync() && !await reader.IsDBNullAsync(0))
                    {
                        return;
                    }
                }

                checkCommand.CommandText = context.Database.GenerateCreateScript();
                await checkCommand.ExecuteNonQueryAsync().ConfigureAwait(false);
            }
            finally
            {
                if (checkCommand != null)
                {
                    await checkCommand.DisposeAsync();
                }
            }
        }
    }
}
