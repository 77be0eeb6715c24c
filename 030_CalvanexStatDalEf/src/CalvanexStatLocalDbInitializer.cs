/*
 * Prepares the local statistics database at startup. EnsureCreatedAsync first creates the database
 * and tables when needed. If it reports nothing created and the schema already exists, only the
 * LatestVersionMaterials view is ensured. Otherwise the model's create script runs when needed,
 * then the view is ensured, then two partial indexes are built. One DbCommand on an explicitly
 * opened connection is reused for every statement by resetting CommandText, so each reader must be
 * closed before the next statement runs.
 */
using System.Data.Common;
using Microsoft.EntityFrameworkCore;

namespace Calvanex.Stat.Dal.Ef;

public class CalvanexStatLocalDbInitializer
{
    /// <summary>
    /// Formatted with SchemaName; a returned row means the schema exists.
    /// </summary>
    private const string CheckSchemaExistsSqlFormat = @"
select 1
from information_schema.schemata
where schema_name = '{0}' and schema_name NOT IN ('pg_catalog', 'information_schema');";

    private const string CheckLatestVersionMaterialsViewExistsSqlFormat = @"
select 1
from information_schema.views
where table_schema not in ('information_schema', 'pg_catalog') and table_name = 'LatestVersionMaterials' and table_schema = '{0}';";
    
    /// <summary>
    /// Partial indexes on Id for unaggregated and aggregated rows, matching the aggregated
    /// repository's filter on IsAggregated ordered by Id; the text is split on ';', so no single
    /// statement may contain a semicolon.
    /// </summary>
    private const string MakeIndexesSql =
        @"
CREATE INDEX CONCURRENTLY IF NOT EXISTS ix_useractivity_is_not_aggregated_id ON olimpstat.""UserActivityTrackRecords"" (""Id"") 
WHERE ""IsAggregated"" = False;

CREATE INDEX CONCURRENTLY IF NOT EXISTS ix_useractivity_is_aggregated_id ON olimpstat.""UserActivityTrackRecords"" (""Id"") 
WHERE ""IsAggregated"" = True;
";

    private readonly DbContextOptions<CalvanexStatLocalDbContext> _dbContextOptions;

    public CalvanexStatLocalDbInitializer(DbContextOptions<CalvanexStatLocalDbContext> options)
    {
        _dbContextOptions = options;
    }

    public async Task InitializeIfNeededAsync()
    {
        await using var context = new CalvanexStatLocalDbContext(_dbContextOptions);

        // This is true when EF created the database or its tables here, and false when the
        // database already held tables. Where the schema already exists only the view is made (and
        // the method returns there); the indexes are made only with the tables.
        var isCreated = await context.Database.EnsureCreatedAsync();

        // Opening here keeps every command below on the same connection.
        await context.Database.OpenConnectionAsync().ConfigureAwait(false);

        await using var command = context.Database.GetDbConnection().CreateCommand();

        // Short-circuits, so the schema query runs only when EnsureCreatedAsync created nothing.
        var checkSchemaExists = !isCreated && await CheckSchemaExistsAsync(command);
        
        if (checkSchemaExists)
        {
            await MakeLatestVersionMaterialsViewIfNeededAsync(command).ConfigureAwait(false);
            return;
        }

        // Reached when the database already had tables but this schema is missing, so EF's
        // generated script creates the model's tables there.
        if (!isCreated)
        {
            command.CommandText = context.Database.GenerateCreateScript();
            await command.ExecuteNonQueryAsync().ConfigureAwait(false);
        }
        await MakeLatestVersionMaterialsViewIfNeededAsync(command).ConfigureAwait(false);

        // PostgreSQL rejects CREATE INDEX CONCURRENTLY inside a transaction block or a pipeline of
        // several statements, so each statement runs as a command of its own.
        foreach (var sql in MakeIndexesSql.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
        {
            command.CommandText = sql;
            await command.ExecuteNonQueryAsync().ConfigureAwait(false);
        }
    }

    /// <summary>
    /// True only when the query yields a row whose first column is not null; zero rows give false.
    /// The reader is disposed before returning, so the command can be reused.
    /// </summary>
    private static async Task<bool> CheckSchemaExistsAsync(DbCommand command)
    {
        command.CommandText = string.Format(
            CheckSchemaExistsSqlFormat,
            CalvanexStatLocalDbContext.SchemaName);

        await using var reader = await command.ExecuteReaderAsync().ConfigureAwait(false);

        return await reader.ReadAsync() && !await reader.IsDBNullAsync(0);
    }
    

    private static async Task MakeLatestVersionMaterialsViewIfNeededAsync(DbCommand command)
    {
        command.CommandText = string.Format(
            CheckLatestVersionMaterialsViewExistsSqlFormat,
            CalvanexStatLocalDbContext.SchemaName);

        // The block closes the reader before the same command runs CREATE VIEW, because an open
        // reader would block another command on this connection.
        await using (var reader = await command.ExecuteReaderAsync().ConfigureAwait(false))
        {
            if (await reader.ReadAsync() && await reader.IsDBNullAsync(0) == false)
            {
                return;
            }
        }
        
        // Keeps, per Identity, the rows at the highest Version: with Identity A at versions 1 and
        // 3, only the version 3 row appears.
        command.CommandText = @"CREATE VIEW olimpstat.""LatestVersionMaterials"" AS
SELECT m1.""Identity"", m1.""Version"", m1.""Name""
FROM olimpstat.""Materials"" m1
INNER JOIN (
    SELECT ""Identity"", MAX(""Version"") AS ""Version""
    FROM olimpstat.""Materials""
    GROUP BY ""Identity""
) m2 ON m1.""Identity"" = m2.""Identity"" AND m1.""Version"" = m2.""Version"";";

        await command.ExecuteNonQueryAsync().ConfigureAwait(false);
    }
}
