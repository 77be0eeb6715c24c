/*
 * Runs a local PostgreSQL server through its command-line tools in the bin folder under the
 * platform's PostgreSQL path, taking host, port, user and password from the application's
 * connection string. Start either initialises an empty data folder or, for an existing one,
 * re-grants folder rights and starts the server. Initialising writes a temporary password file,
 * runs initdb, starts the server and can run schema generation. Stop re-grants rights, asks pg_ctl
 * to stop, then kills any postgres process left over from this bin folder. Every tool except
 * pg_isready runs through ExecuteProcess, which throws on a nonzero result, so a failing step
 * aborts the steps after it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using Npgsql;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Logging;
using JALNOTIX.Core.Process;
using ProcessUtil = JALNOTIX.Core.Process.ProcessUtil;

namespace JALNOTIX.Core
{
    public class EmbeddedPostgreDbManager : IEmbeddedDbManager
    {
        private readonly string PgBinPath;
        private readonly string PgInitDbExePath;
        private readonly string PgCtlExePath;
        private readonly string PgReadyExePath;
        private readonly string ModuleName;
        private readonly string CultureName;

        private static readonly string PgExeName = "postgres";
        private static readonly string PgCtlExeName = "pg_ctl";
        private static readonly string PgReadyExeName = "pg_isready";
        private static readonly string PgInitDbExeName = "initdb";
        private static readonly string PassFileName = "a_password";
        private static readonly string ExePostfix = Platform.IsWindows ? ".exe" : "";
        private static readonly string CmdExec = Platform.IsWindows ? "cmd.exe" : "/bin/bash";

        private static readonly string CalvanexPgDbPath = PlatformPaths.Default.PgData;
        private static readonly string CalvanexPgLogPath = PlatformPaths.Default.LogPgDirectory;
        private readonly string PgPassFilePath;

        private static readonly log4net.ILog Log = JALNOTIX.Core.Logging.Log.CreateLogger("embeded.postgre.manager", "ALL");

        /// <summary>
        /// Parsed once per instance; IsStarted, InitDb and ExecPostgre read its host, port, user
        /// name and password.
        /// </summary>
        private readonly NpgsqlConnectionStringBuilder PgConnStingBuilder = new NpgsqlConnectionStringBuilder(PostgreSQLConnectionService.GetModifiedConnectionString());

        public EmbeddedPostgreDbManager(string moduleName, string cultureName)
        {
            ModuleName = moduleName;
            CultureName = cultureName;
            PgBinPath = Path.Combine(PlatformPaths.Default.PostgreSQL, "bin");
            PgInitDbExePath = Path.Combine(PgBinPath, PgInitDbExeName + ExePostfix);
            PgCtlExePath = Path.Combine(PgBinPath, PgCtlExeName + ExePostfix);
            PgReadyExePath = Path.Combine(PgBinPath, PgReadyExeName + ExePostfix);
            PgPassFilePath = Path.Combine(PgBinPath, PassFileName);
        }

        /// <summary>
        /// Takes its retry count from settings and turns a false result from IsStarted into an
        /// exception.
        /// </summary>
        public void EnsureIsStarted()
        {
            if (!IsStarted(Properties.Settings.Default.CheckThatPostgresIsStartedRetry))
            {
                throw new Exception("Postgres is not started but it should be started.");
            }
        }

        /// <summary>
        /// Polls pg_isready, reusing one Process object for each attempt. Exit code 0 means the
        /// server accepts connections and returns true at once. Exit code 3 means pg_isready made
        /// no attempt, so it returns false without retrying. Any other code costs one retry and a
        /// random pause of 200 to 999 ms. With retry 3 and a server that keeps answering code 2,
        /// the tool runs three times and the method returns false. A retry of 0 or less returns
        /// false without running the tool.
        /// </summary>
        public bool IsStarted(int retry = 3)
        {
            var args = $"-h {PgConnStingBuilder.Host} -p {PgConnStingBuilder.Port} -U {PgConnStingBuilder.Username}";
            using (var pgReady = new System.Diagnostics.Process
            {
                StartInfo = new ProcessStartInfo
                {
                    FileName = PgReadyExePath,
                    Arguments = args,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                }
            })
            {

            var random = new Random();

            while (retry > 0)
            {
                pgReady.Start();
                pgReady.WaitForExit();

                Log.InfoFormat($"pg_isready have an exit code: {pgReady.ExitCode};");

                // Normal process finished.
                if (pgReady.ExitCode == 0)
                {
                    return true;
                }

                if (pgReady.ExitCode == 3)
                {
                    return false;
                }

                retry--;

                Thread.Sleep(random.Next(200, 1000));
            }

            return false;
            }
        }

        /// <summary>
        /// A missing data folder, or one with no files directly inside it (subfolders do not
        /// count), is treated as a fresh install; InitDb then starts the server itself. Both
        /// branches return true, and failures surface as exceptions.
        /// </summary>
        public bool Start(bool generateSchemaDb = true)
        {
            if (!Directory.Exists(CalvanexPgDbPath) || !Directory.GetFiles(CalvanexPgDbPath).Any())
            {
                InitDb(generateSchemaDb);
                return true;
            }

            ResolveRulesForDbPath();

            ExecPostgre(true);
            return true;
        }

        public void Stop()
        {
            if (!Directory.Exists(CalvanexPgDbPath))
            {
                throw new ArgumentException("CalvanexPgDbPath");
            }

            ResolveRulesForDbPath();
            ExecPostgre(false);

            // Runs after pg_ctl stop and kills only postgres processes whose executable path
            // contains this bin folder, so servers from other installations keep running.
            PostgreProcessForceKill();
        }

        private void PostgreProcessForceKill()
        {
            var processes = System.Diagnostics.Process.GetProcessesByName(PgExeName);

            foreach (var process in processes)
            {
                // Reading MainModule can throw for a process owned by another user or one that has
                // already exited; the error is logged and the loop moves on.
                try
                {
                    if (!process.HasExited && process.MainModule.FileName.Contains(PgBinPath))
                    {
                        process.Kill();
                    }
                }
                catch (Exception exc)
                {
                    Log.ErrorFormat(exc.Message);
                }
            }
        }

        private void InitDb(bool generateSchemaDb = true)
        {
            if (!Directory.Exists(CalvanexPgDbPath))
            {
                Directory.CreateDirectory(CalvanexPgDbPath);
            }

            // initdb reads the superuser password from this file through --pwfile. The finally
            // block below deletes it whether or not initialisation succeeds.
            using (var passFile = new StreamWriter(PgPassFilePath))
            {
                passFile.WriteLine(PgConnStingBuilder.Password);
            }

            try
            {
                ResolveRulesForDbPath();
                InitPostgreDb();
            }
            finally
            {
                if (File.Exists(PgPassFilePath))
                {
                    File.Delete(PgPassFilePath);
                }
            }

            ExecPostgre(true);

            if (generateSchemaDb)
            {
                GenerateSchemaDb();
            }
        }

        /// <summary>
        /// Gives the current user modify rights on the database folders before initdb, start or
        /// stop. On Windows, icacls calls joined with "&amp;" run in turn in one cmd.exe /c call:
        /// first the data folder, then the replication checkpoint file when it exists, then the log
        /// folder, each grant inheriting to subfolders and files. Elsewhere, bash -c runs chown on
        /// the data folder for the current user. Errors are logged with their stack trace and
        /// rethrown.
        /// </summary>
        private void ResolveRulesForDbPath()
        {
            try
            {
                if (Platform.IsWindows)
                {
                    string username = WindowsIdentity.GetCurrent().Name;
                    string replorigin_checkpoint_file = Path.Combine(CalvanexPgDbPath, "pg_logical", "replorigin_checkpoint");

                    string cmd_line = "/c icacls \"" + CalvanexPgDbPath + "\" /grant \"" + username + "\":(OI)(CI)M";
                    if (File.Exists(replorigin_checkpoint_file))
                    {
                        cmd_line += " & icacls \"" + replorigin_checkpoint_file + "\" /grant \"" + username + "\":(OI)(CI)M";
                    }

                    // The log folder must exist before icacls is pointed at it; CreateDirectory
                    // leaves an existing folder unchanged.
                    if (!File.Exists(CalvanexPgLogPath))
                    {
                        Directory.CreateDirectory(CalvanexPgLogPath);
                    }

                    cmd_line += " & icacls \"" + CalvanexPgLogPath + "\" /grant \"" + username + "\":(OI)(CI)M";

                    ExecuteProcess(CmdExec, cmd_line, true);
                }
                else
                {
                    var command = "chown " + QuoteForShell(Environment.UserName) + ": " + QuoteForShell(CalvanexPgDbPath);
                    var args = "-c \"" + command.Replace("\"", "\"\"") + "\"";

                    ExecuteProcess(CmdExec, args, true);
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Failed to change DB folder privilegues with message " + e.Message + ":\n" + e.StackTrace + ".");
                throw;
            }
        }

        /// <summary>
        /// Wraps a value in single quotes for a POSIX shell, closing and reopening the quotes
        /// around each embedded quote; null becomes ''. Example: a'b becomes 'a'\''b'.
        /// </summary>
        private static string QuoteForShell(string value)
        {
            return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
        }

        private void InitPostgreDb()
        {
            try
            {
                var args = " -D \"" + CalvanexPgDbPath + "\" -U postgres -E UTF8 -A md5 --pwfile \"" + PgPassFilePath + "\"";

                Log.InfoFormat("Initialization postgre DB is about to be started...");

                ExecuteProcess(PgInitDbExePath, args, true);

                Log.InfoFormat("Initialization postgre DB successfully finished...");
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Failed to initialize DB with message " + e.Message + ":\n" + e.StackTrace + ".");
                throw;
            }
        }

        private void GenerateSchemaDb()
        {
            // Runs the platform executable again, with the schema generator module as its first
            // argument and the module name, culture and PostgreSql provider as switches. The call
            // waits, so Start returns only after the generator exits.
            var args = $"UtilityModules.SchemaGenerator /moduleName:{ModuleName} /culture:{CultureName} /provider:\"{ModuleDatabaseProvider.PostgreSql}\" /prevertInitAfterNodeCreated:\"True\"";

            Log.InfoFormat("Schema generation is about to be started...");

            ExecuteProcess(PlatformPaths.Default.ExecutablePath, args);

            Log.InfoFormat("Schema generation successfully finished...");
        }

        private void ExecPostgre(bool start)
        {
            var message = start ? "started" : "stoped";

            // With port 5432 this gives -D "<data folder>" -o "-p 5432" start; -o passes the port
            // on to the server itself.
            var args =
                $"-D \"{CalvanexPgDbPath}\" -o \"-p {PgConnStingBuilder.Port}\" {(start ? "start" : "stop")}";

            Log.InfoFormat("Postgre is about to be " + message + "...");

            // Waits for pg_ctl only when stopping; when starting, the fixed pause below follows
            // instead.
            ExecuteProcess(PgCtlExePath, args, !start);

            if (start)
            {
                // Pause after the Postgres started.
                // We need this pause to connect to database by modulen without Exceptions.
                System.Threading.Thread.Sleep(2000);
            }

            Log.InfoFormat("Postgre has been " + message + "...");
        }

        /// <summary>
        /// Logs the executable and arguments, then throws with the captured output and error text
        /// whenever ProcessUtil reports a nonzero result.
        /// </summary>
        private void ExecuteProcess(string exeFilePath, string args, bool waitForExit = true)
        {
            string message, errorMessage;

            if (ProcessUtil.ExecuteProcess(exeFilePath, args, out message, out errorMessage, waitForExit) != 0)
            {
                Log.ErrorFormat("Failed to execute process {0} with arguments {1}", exeFilePath, args);

                throw new Exception($"Process fails with\n\tOutput:\n {message}\n\tError:{errorMessage}");
            }
        }
    }
}
