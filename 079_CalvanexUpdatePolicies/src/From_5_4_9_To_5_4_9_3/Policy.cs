/*
 * Adds two partial indexes on the "Id" column of olimpstat."UserActivityTrackRecords", one over
 * rows where "IsAggregated" is false and one over rows where it is true, but only when the
 * olimpstat schema exists in the configured PostgreSQL database. ModifyServicesStores checks for
 * the schema first, then passes each CREATE INDEX to ChangeCalvanexStatStore, which opens its own
 * connection and transaction and runs the statement through ExecuteCommand.
 */
using System;
using System.Data;
using System.Diagnostics;
using Npgsql;
using Calvanex.Core.Update;
using JALNOTIX.Core;
using ServiceStack.OrmLite;

namespace Calvanex.UpdatePolicies.From_5_4_9_To_5_4_9_3
{
    [Policy("5.4.9", "5.4.9.3", 25, CatalogueSchemaVersion = 37, ExamSchemaVersion = 56, RunAnyway = true)]
    public class Policy : PolicyBase
    {
        public Policy(IDbConnectionFactory connectionFactory) : base(connectionFactory)
        {
        }

        public override void ModifyServicesStores(IModule module)
        {
            // Skipping when the schema is absent keeps the CREATE INDEX statements from failing on
            // databases without olimpstat.
            if (this.CanModifyCalvanexStatStore())
            {
                // IF NOT EXISTS lets the policy run again without error once the index exists.
                this.ChangeCalvanexStatStore(@"CREATE INDEX IF NOT EXISTS ix_useractivity_is_not_aggregated_id ON olimpstat.""UserActivityTrackRecords"" (""Id"") WHERE ""IsAggregated"" = False;");
                this.ChangeCalvanexStatStore(@"CREATE INDEX IF NOT EXISTS ix_useractivity_is_aggregated_id ON olimpstat.""UserActivityTrackRecords"" (""Id"") WHERE ""IsAggregated"" = True;");
            }
        }

        private bool CanModifyCalvanexStatStore()
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(JALNOTIX.Core.Properties.Settings.Default.PostgreSqlConnectionString))
            {
                conn.Open();
                using (NpgsqlCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "\r\nselect 1\r\nfrom information_schema.schemata\r\nwhere schema_name = 'olimpstat' and schema_name NOT IN ('pg_catalog', 'information_schema');";
                    // ExecuteScalar returns null when no row matches, and Convert.ToInt32(null)
                    // gives 0, so a missing schema yields false.
                    if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                    {
                        return false;
                    }
                    return true;
                }
            }
        }

        private void ChangeCalvanexStatStore(string sql)
        {
            // The appended 1024-second timeouts leave room for index builds on large tables.
            using (var conn = new NpgsqlConnection(JALNOTIX.Core.Properties.Settings.Default.PostgreSqlConnectionString + ";CommandTimeout=1024;Timeout=1024;"))
            {
                conn.Open();
                // Each statement commits in its own transaction, so the first index stays if the
                // second fails.
                using (var trx = conn.BeginTransaction())
                {
                    this.ExecuteCommand(conn, sql);
                    trx.Commit();
                }
            }
        }

        private void ExecuteCommand(IDbConnection conn, string sql)
        {
            using (IDbCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = sql;

                // The measured time includes the log call before execution.
                Stopwatch stopwatch = Stopwatch.StartNew();
                this.Log.Info("Execute command [" + sql + "]...");

                stopwatch.Start();
                cmd.ExecuteNonQuery();
                stopwatch.Stop();

                this.Log.Info($"Command has been executed [{stopwatch.ElapsedMilliseconds}ms] [{stopwatch.Elapsed}].");
            }
        }

    }
}
