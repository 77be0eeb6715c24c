/*
 * Moves the data in the SQLite file Calvanex.db2 into PostgreSQL by running an external conversion
 * tool. A marker setting, read over a short-lived Npgsql connection, skips the work if it is
 * already present. Otherwise the tool gets the sqlite3 and psql paths, the database file, a
 * connection URI built from the configured string and the target schema. The marker is inserted
 * over a fresh connection only after the tool exits with zero. A failed run throws before that
 * point, so the migration is tried again next time.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Npgsql;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using JALNOTIX.Core.Properties;
using Calvanex.Core.Update;

namespace Calvanex.Briefing.UpdatePolicies.From_3_4_3_To_3_5_0
{
    [Policy("3.4.3", "3.5.0")]
    public class Policy : PolicyBase
    {
        /// <summary>
        /// The password runs up to the next semicolon. The user name stops at the first non-word
        /// character.
        /// </summary>
        private static Regex _passwordRegEx = new Regex("Password=(?<pass>[^;]*)");
        private static Regex _userNameRegEx = new Regex("Username=(?<name>\\w*)");

        public static readonly string[] policyAppliedKey = new[] { "calvanex/update-policy/3.4.3-3.5.0/has-been-applied" };

        #region overrides of PolicyBase

        public override void ModifyStructureAndData(IUnitOfWorkFactory uowFactory, IRepositoryFactory repoFactory, ISessionManager sessionManager)
        {
            using (var idbConnection = CreateConnection())
            {
                idbConnection.Open();
                var connection = new NativeDbConnectionBasedOnDbConection(idbConnection);
                var settingRepo = new DisconnectedSettingRepository(connection);

                if (settingRepo.GetAll(new SettingFilter { Ids = policyAppliedKey }).Count > 0)
                {
                    return;
                }
            }

            var sqliteToPostgreUtilPath = Path.Combine(PlatformPaths.Default.Tools, "SQLiteToPostgre", "SQLiteToPostgre.exe");
            var sqlite3Exe = Path.Combine(PlatformPaths.Default.Root, "sqlite3.exe");
            var psqlExe = Path.Combine(PlatformPaths.Default.PostgreSQL, "bin", "psql.exe");
            var pgSchema = "Calvanex";

            var dbPath = Path.Combine(PlatformPaths.Default.Data, "Calvanex.db2");
            var connString = JALNOTIX.Core.Properties.Settings.Default.PostgreSqlConnectionString;
            var connBuilder = new NpgsqlConnectionStringBuilder { ConnectionString = connString };

            var pass = HttpUtility.UrlEncode(_passwordRegEx.Match(connString).Groups["pass"].Value);
            var user = _userNameRegEx.Match(connString).Groups["name"].Value;
            var pgConnString = string.Format("postgresql://{0}:{1}@{2}:{3}/{4}", user, pass, connBuilder.Host, connBuilder.Port, connBuilder.Database);

            MigrateDb(sqliteToPostgreUtilPath, sqlite3Exe, dbPath, psqlExe, pgConnString, pgSchema);

            using (var idbConnection = CreateConnection())
            {
                idbConnection.Open();
                var connection = new NativeDbConnectionBasedOnDbConection(idbConnection);
                var settingRepo = new DisconnectedSettingRepository(connection);
                settingRepo.Insert(new Settings { Id = policyAppliedKey[0], Value = "True", Type = typeof(bool).FullName });
            }
        }


        #endregion

        private void MigrateDb(string migrationUtilPath, string sqlite3Exe, string calvanexDb, string psqlExe, string pgconnstr, string pgSchema)
        {
            var arguments = string.Format("--sqlite3exec \"{0}\" --calvanexDb \"{1}\" --psqlexec \"{2}\" --pgconnstr \"{3}\" --pgschema \"{4}\"",
                sqlite3Exe,
                calvanexDb,
                psqlExe,
                pgconnstr,
                pgSchema);

            string stdout, stderr;
            if (ProcessUtil.ExecuteProcess(migrationUtilPath, arguments, out stdout, out stderr, true) != 0)
            {
                // The URI carries the password, so it is masked before logging. The empty check
                // avoids calling Replace with an empty search string, which throws.
                var loggedArguments = string.IsNullOrEmpty(pgconnstr) ? arguments : arguments.Replace(pgconnstr, "***");
                Log.ErrorFormat("Failed to execute process {0} with args {1}. Terminating.", migrationUtilPath, loggedArguments);
                Log.ErrorFormat("Output was: {0}", stdout);
                Log.ErrorFormat("Error was: {0}", stderr);
                throw new InvalidOperationException(string.Format("Failed to execute process {0}.", migrationUtilPath));
            }
        }

        /// <summary>
        /// Each call returns a new, unopened connection from the default provider of the Calvanex
        /// factory. The caller opens and disposes it.
        /// </summary>
        private static IDbConnection CreateConnection()
        {
            var connFactory = new PostgreSqlConnectionStringProviderFactory("Calvanex");
            var connProvider = connFactory.CreateProvider("(default)");

            return new NpgsqlConnection(connProvider.ConnectionString);
        }
    }
}
