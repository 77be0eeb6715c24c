/*
 * Creates the local database, or just its schema, on first use. EnsureCreatedAsync handles a
 * missing database. When the database already exists, a query against information_schema decides
 * whether the schema is present, and if it is not, the model's full create script runs over the
 * context's own connection. The context, the command and the reader are each disposed in finally
 * blocks.
 */
using System.Data.Common;
using Microsoft.EntityFrameworkCore;

namespace Calvanex.Sub.Dal.Ef;

public class CalvanexSubLocalDbInitializer
{
    private readonly DbContextOptions<CalvanexSubLocalDbContext> _dbContextOptions;
    private const string CheckSchemaExistsSqlFormat = @"
select 1
from information_schema.schemata
where schema_name = '{0}' and schema_name NOT IN ('pg_catalog', 'information_schema');";

    public CalvanexSubLocalDbInitializer(DbContextOptions<CalvanexSubLocalDbContext> options)
    {
        _dbContextOptions = options;
    }
    
    public async Task InitializeIfNeededAsync()
    {
        var db = new CalvanexSubLocalDbContext(_dbContextOptions);
        try
        {
            // This returns true only when EF has just created the database with its tables, so
            // there is nothing more to do.
            if (await db.Database.EnsureCreatedAsync())
            {
                return;
            }

            await db.Database.OpenConnectionAsync().ConfigureAwait(false);
            var command = db.Database.GetDbConnection().CreateCommand();
            try
            {
                command.CommandText = string.Format(CheckSchemaExistsSqlFormat, CalvanexSubLocalDbContext.SchemaName);
                var reader = await command.ExecuteReaderAsync().ConfigureAwait(false);
                try
                {
                    // Any returned row means the schema already exists; the tables inside it are
                    // not checked.
                    if (await reader.ReadAsync() && !await reader.IsDBNullAsync(0))
                    {
                        return;
                    }
                }
                finally
                {
                    await reader.DisposeAsync();
                }

                // This is reached only when the database existed and the schema query found no
                // row.
                command.CommandText = db.Database.GenerateCreateScript();
                await command.ExecuteNonQueryAsync().ConfigureAwait(false);
            }
            finally
            {
                await command.DisposeAsync();
            }
        }
        finally
        {
           await db.DisposeAsync(); 
        }
    }
}
