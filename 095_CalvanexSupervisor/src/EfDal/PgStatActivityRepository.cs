/*
 * Writes a snapshot of PostgreSQL's pg_stat_activity sessions for the configured database into a
 * new semicolon-separated file under logs/activity in the working directory. The database name
 * comes from the connection string, and the query runs on the context's own connection inside a
 * transaction. Each row is flattened to one line before it is written.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Calvanex.Supervisor.Domain.Repositories;
using Calvanex.Supervisor.Shared.ProcessManagement;
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Calvanex.Supervisor.EfDal
{
    public class PgStatActivityRepository : IPgActiveRepository
    {
        private readonly CalvanexContext _dbContext;
        private readonly ISupervisorConfiguration _configuration;

        /// <summary>
        /// Captures the word characters after Database=; for example,
        /// "Host=db;Database=calvanex_main;Port=5432" yields calvanex_main, because the match stops
        /// at the semicolon.
        /// </summary>
        private static readonly Regex _dbNameRegEx = new("Database=(?<dbname>\\w*)", RegexOptions.Compiled);

        public PgStatActivityRepository(CalvanexContext dbContext, ISupervisorConfiguration configuration)
        {
            _dbContext = dbContext;
            _configuration = configuration;
        }

        public async Task GetAllAsync()
        {
            var pathFolder = Path.Combine(Directory.GetCurrentDirectory(), "logs", "activity");
            if (!Directory.Exists(pathFolder))
            {
                Directory.CreateDirectory(pathFolder);
            }
            // A fresh GUID per call gives each snapshot its own file; CreateNew throws IOException
            // rather than overwrite an existing one.
            var path = Path.Combine(pathFolder, $"log_{Guid.NewGuid()}.csv");

            var columns = "Datname;Usename;State;TransactionDuration;QueryDuration;Query;" + Environment.NewLine;
            using (var fs = new FileStream(path, FileMode.CreateNew))
            using (var sw = new StreamWriter(fs))
            {
                await sw.WriteAsync(columns);

                var dbName = _dbNameRegEx.Match(_configuration.ConnectionString).Groups["dbname"].Value;

                // Both durations are cast to TEXT so reader.GetString can read them as strings
                // instead of interval values; the database name is bound as a parameter.
                var sql = "SELECT datname, usename,state, (now() - xact_start)::TEXT AS TransactionDuration, (now() - query_start)::TEXT as QueryDuration, query FROM pg_stat_activity where datname=@dbName;";
                using (var command = _dbContext.Database.GetDbConnection().CreateCommand())
                {
                    if (command.Connection.State != ConnectionState.Open)
                    {
                        command.Connection.Open();
                    }

                    command.CommandText = sql;
                    command.CommandType = System.Data.CommandType.Text;

                    var dbNameParameter = command.CreateParameter();
                    dbNameParameter.ParameterName = "dbName";
                    dbNameParameter.Value = dbName;
                    command.Parameters.Add(dbNameParameter);

                    // The command joins the transaction begun on the context; it is never
                    // committed, so disposal rolls it back, which discards nothing since the query
                    // only reads.
                    using (var transaction = await _dbContext.Database.BeginTransactionAsync())
                    {
                        command.Transaction = transaction.GetDbTransaction();
                        using (var reader = await command.ExecuteReaderAsync())
                        {
                            while (await reader.ReadAsync())
                            {
                                var row = (reader.IsDBNull(0) ? string.Empty : reader.GetString(0)) + ";" +
                                    (reader.IsDBNull(1) ? string.Empty : reader.GetString(1)) + ";" +
                                    (reader.IsDBNull(2) ? string.Empty : reader.GetString(2)) + ";" +
                                    (reader.IsDBNull(3) ? string.Empty : reader.GetString(3)) + ";" +
                                    (reader.IsDBNull(4) ? string.Empty : reader.GetString(4)) + ";" +
                                    (reader.IsDBNull(5) ? string.Empty : reader.GetString(5)) + ";" + Environment.NewLine;

                                // Removing tabs, carriage returns and newlines keeps multi-line
                                // query text on one line; this also strips the newline appended to
                                // the row, so WriteLineAsync supplies the only line break.
                                await sw.WriteLineAsync(Regex.Replace(row, @"\t|\n|\r", ""));
                            }
                        }
                    }
                }
            }
        }
    }
}
