/*
 * Tests whether the database is up by opening a connection with the configured connection string.
 * It starts and stops the server through pg_ctl on the data folder, with a log file beside it.
 * Starting throws when the server never accepts a connection, so callers learn that the database
 * could not be brought up.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

using Microsoft.Extensions.Logging;
using Npgsql;

namespace Calvanex.Supervisor.Shared.ProcessManagement.Implementations
{
    /// <summary>
    /// Runs the SDK's own PostgreSQL (Enterprise-PostgreSQL/bin/pg_ctl on the data folder beside
    /// it). Not used when use-external-db is set.
    /// </summary>
    public class PostgresLifecycleManager : IPostgresLifecycleManager
    {
        private const string PostgresFolder = "Enterprise-PostgreSQL";
        private readonly ISupervisorConfiguration _configuration;
        private readonly ILogger _log;

        public PostgresLifecycleManager(ISupervisorConfiguration configuration, ILogger log)
        {
            _configuration = configuration;
            _log = log;
        }

        /// <summary>
        /// Starts the server if it does not answer, then waits for it, one try a second, as many
        /// times as check-that-postgres-is-started-retry says; throws if it never answers.
        /// </summary>
        public void StartIfNeededAndEnsureIsStarted()
        {
            if (IsStarted())
            {
                return;
            }

            // pg_ctl failures are only logged, so the loop below decides whether the start
            // succeeded.
            PgCtl("start");

            // With a retry count of 30, the server gets about 30 seconds plus the connection
            // timeouts. With 0 or less, the loop is skipped and the method throws right after
            // pg_ctl.
            for (int i = 0; i < _configuration.CheckThatPostgresIsStartedRetry; i++)
            {
                if (IsStarted())
                {
                    return;
                }

                Thread.Sleep(1000);
            }

            throw new Exception("Postgres has not been started.");
        }

        public void Stop()
        {
            // Fast mode rolls back open transactions and disconnects clients instead of waiting
            // for them.
            PgCtl("stop -m fast");
        }

        private bool IsStarted()
        {
            try
            {
                using NpgsqlConnection connection = new(_configuration.ConnectionString);
                // Any failure to open, wrong credentials included, counts as not started.
                connection.Open();
                return true;
            }
            catch (Exception e)
            {
                _log.LogInformation($"Postgres is not available: [{e.Message}].");
                return false;
            }
        }

        private void PgCtl(string command)
        {
            string folder = Path.Combine(Directory.GetCurrentDirectory(), PostgresFolder);
            string args = $"-D \"{Path.Combine(folder, "data")}\" -l \"{Path.Combine(folder, "postgres.log")}\" {command}";
            try
            {
                using Process process = Process.Start(new ProcessStartInfo(Path.Combine(folder, "bin", "pg_ctl"), args) { UseShellExecute = false });
                // Waits at most 60 seconds for pg_ctl itself to return.
                process.WaitForExit(60000);
            }
            catch (Exception e)
            {
                _log.LogError($"An error has occurred while running pg_ctl [{args}]: [{e.Message}].");
            }
        }
    }
}
