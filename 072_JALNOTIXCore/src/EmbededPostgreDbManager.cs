/*
 * Controls a local PostgreSQL server whose data directory is PlatformPaths.Default.PgData, by
 * running its command-line tools from the PostgreSQL bin directory. Start and Stop first ask
 * pg_isready whether the server is accepting connections. When the data directory is missing or
 * empty, Start runs initdb with a temporary password file and can then generate the module schema.
 * Before pg_ctl runs, the directory's owner or access rights are reset for the current user. Host,
 * port, username and password all come from the one connection string chosen at construction.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using JALNOTIX.Core.Application;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Logging;
using JALNOTIX.Core.Process;

namespace JALNOTIX.Core
{
    /// <summary>
    /// Provides that an application can have a self-contained postgre database embeded management ensuring its isolation.
    /// </summary>
    public class EmbededPostgreDbManager : IEmbededDbManager
    {
        /// <summary>
        /// Tool names are joined with ExePostfix (".exe" on Windows, empty elsewhere), so the
        /// constructor yields for example "initdb.exe" or "initdb".
        /// </summary>
        private static readonly string PgExeName = "postgres";
        private static readonly string PgCtlExeName = "pg_ctl";
        private static readonly string PgInitDbExeName = "initdb";
        private static readonly string PassFileName = "a_password";
        private static readonly string PgReadyExeName = "pg_isready";
        private static readonly string ExePostfix = Platform.IsWindows ? ".exe" : "";
        /// <summary>
        /// Shell used only by ResolveRulesForDbPath to run chown or icacls.
        /// </summary>
        private static readonly string CmdExec = Platform.IsWindows ? "cmd.exe" : "/bin/bash";

        /// <summary>
        /// Field initializers run before the constructor body, so the tool paths built there can
        /// use this bin directory.
        /// </summary>
        private readonly string PgBinPath = Path.Combine(PlatformPaths.Default.PostgreSQL, "bin");
        private readonly string PgInitDbExePath;
        private readonly string PgCtlExePath;
        private readonly string ModuleName;
        private readonly string DbName;
        private readonly string CultureName;
        /// <summary>
        /// Exists on disk only while InitDb runs initdb; InitDb deletes it in a finally block.
        /// </summary>
        private readonly string PgPassFilePath;
        private readonly string PgReadyExePath;

        /// <summary>
        /// Read by regexes in GetHostname, GetPort, GetUsername and InitDb; a key that is absent
        /// gives an empty string rather than an error.
        /// </summary>
        private readonly string ConnectionString;

        /// <summary>
        /// Static, so every instance works on the same data directory whatever module or database
        /// name it was given.
        /// </summary>
        private static readonly string CalvanexPgDbPath = PlatformPaths.Default.PgData;

        private static readonly log4net.ILog Log = Logging.Log.CreateLogger("embeded.postgre.manager", "ALL");

        /// <summary>
        /// Initializes a new instance of the <see cref="EmbededPostgreDbManager"/> class.
        /// </summary>
        public EmbededPostgreDbManager(string moduleName, string dbName, string cultureName)
        {
            ModuleName = moduleName;
            DbName = dbName;
            CultureName = cultureName;
            
            PgInitDbExePath = Path.Combine(PgBinPath, string.Format("{0}{1}", PgInitDbExeName, ExePostfix));
            PgCtlExePath = Path.Combine(PgBinPath, string.Format("{0}{1}", PgCtlExeName, ExePostfix));
            PgPassFilePath = Path.Combine(PgBinPath, PassFileName);
            PgReadyExePath = Path.Combine(PgBinPath, string.Format("{0}{1}", PgReadyExeName, ExePostfix));

            // The XML provider's connection string wins; the settings value is used only when that
            // one is null or empty.
            ConnectionString = string.IsNullOrEmpty(Data.ConnectionStringXmlProvider.ConnectionString)
                                ? Properties.Settings.Default.PostgreSqlConnectionString
                                : Data.ConnectionStringXmlProvider.ConnectionString;
        }

        /// <summary>
        /// Ensures database is started or throws an exception otherwise.
        /// </summary>
        public void EnsureIsStarted()
        {
            // IsStarted may retry for several seconds, so this call can block before it throws.
            if(!IsStarted())
                throw new Exception("Postgres is not started but it should be started.");
        }

        /// <summary>
        /// Determines if the DB is started or not.
        /// </summary>
        public bool IsStarted()
        {
            // With Host=localhost, Port=5432 and Username=postgres this gives "-h localhost -p
            // 5432 -U postgres"; a missing key leaves its flag with an empty value.
            string pgReadyArgs = string.Format("-h {0} -p {1} -U {2}", GetHostname(), GetPort(), GetUsername());
            
            // The same Process object is started again on each retry, and standard output is
            // redirected but never read.
            using(System.Diagnostics.Process pgReadyProcess = new System.Diagnostics.Process
                                         {
                                             StartInfo =
                                                 new ProcessStartInfo
                                                     {
                                                         FileName = PgReadyExePath,
                                                         Arguments = pgReadyArgs,
                                                         UseShellExecute = false,
                                                         RedirectStandardOutput = true,
                                                         CreateNoWindow = true
                                                     }
                                         })
            {
            // NOTE: to ensure the database is starting executes "pg_isready" command
            // but in the random number of attempts,
            // because if the launcher will launches DB and module processes consistently
            // the module process can get started before the DB process are fully started.
            // The behaviour is volotile, thereby we need to pause the command execution.
            var rand = new Random();
            // Only an exit code other than 0, 2 or 3 (such as 1 while the server is starting)
            // leads to a retry. There are at most 10 tries, each followed by a 200–999 ms random
            // pause, so waiting is bounded at about 10 seconds.
            int attempt = 10;
            while(attempt > 0)
            {
                // starting "pg_isready" process
                pgReadyProcess.Start();
                pgReadyProcess.WaitForExit();

                Log.InfoFormat(string.Format("pg_isready have an exit code: {0};", pgReadyProcess.ExitCode));
                
                // 0 returns true; 2 and 3 return false at once without further tries; any other
                // code falls through to the retry.
                switch(pgReadyProcess.ExitCode)
                {
                    // On any other attempt for pg_isready you'll get any of the following exit status codes:
                    //    0       Server is accepting connections normally.
                    //    1       Server is rejecting connections (for example during startup).
                    //    2       No response to connection attempt.
                    //    3       No attempt was made to contact the server (for example, due to invalid parameters).
                    case 0:
                        return true;
                    case 2:
                    case 3:
                        return false;
                }

                --attempt;
                Thread.Sleep(rand.Next(200, 1000));
            }

            // something wrong
            return false;
            }
        }

        /// <summary>
        /// Starts the database.
        /// </summary>
        public void Start(bool generateSchemaDb = true, bool insertPolicyMarks = true)
        {
            // A server that already answers is left as it is, even if its data directory is not
            // PgData.
            if(IsStarted())
            {
                Log.InfoFormat("Postgre has been already started...");
                return;
            }
            // Only top-level files are counted, so a directory that holds subdirectories but no
            // files is treated as empty and initialized again.
            if(!Directory.Exists(CalvanexPgDbPath) || !Directory.GetFiles(CalvanexPgDbPath).Any())
                InitDb(generateSchemaDb, insertPolicyMarks);
            else
            {
                // Access rights are reset before every start of an existing cluster, not only
                // after initdb.
                ResolveRulesForDbPath();
                ExecPostgre(true);
            }
        }

        /// <summary>
        /// Stops the database.
        /// </summary>
        public void Stop()
        {
            // pg_isready codes 2 and 3 also count as not started here, so Stop then does nothing.
            if(!IsStarted())
            {
                Log.InfoFormat("Postgre has been already stoped...");
                return;
            }

            // Reached only when a server answers but PgData is absent; no pg_ctl stop is
            // attempted.
            if(!Directory.Exists(CalvanexPgDbPath))
                throw new ArgumentException("CalvanexPgDbPath");

            ResolveRulesForDbPath();
            ExecPostgre(false);
        }

        /// <summary>
        /// Inits a new Postgre database.
        /// </summary>
        /// <param name="generateSchemaDb">generate schema db.</param>
        private void InitDb(bool generateSchemaDb, bool InsertPolicyMarks)
        {
            if(!Directory.Exists(CalvanexPgDbPath))
                Directory.CreateDirectory(CalvanexPgDbPath);

            // write password file
            var passRegEx = new Regex("Password=(?<pass>[^;]*)");
            // Takes everything after "Password=" up to the next semicolon; without that key the
            // file holds just an empty line.
            string pass = passRegEx.Match(ConnectionString).Groups["pass"].Value;
            using(StreamWriter sw = new StreamWriter(PgPassFilePath))
                sw.WriteLine(pass);

            // The finally block removes the password file even when changing rights or initdb
            // throws; the exception still propagates and the server is not started.
            try
            {
                ResolveRulesForDbPath();

                InitPostgreDb();
            }
            finally
            {
                if(File.Exists(PgPassFilePath))
                    File.Delete(PgPassFilePath);
            }

            // The server is started only after the password file is gone, and schema generation
            // below needs this running server.
            ExecPostgre(true);

            if(generateSchemaDb)
                GenerateSchemaDb(InsertPolicyMarks);
        }

        /// <summary>
        /// Gives the current user control of the data directory: chown on non-Windows, icacls
        /// modify rights on Windows. Any failure is logged and rethrown.
        /// </summary>
        private void ResolveRulesForDbPath()
        {
            try
            {
                if(!Platform.IsWindows)
                {
                    // Inner double quotes are doubled and the command is wrapped in quotes; for
                    // user "app" and "/data/pg" bash runs chown app: /data/pg, which sets owner
                    // and group.
                    ExecuteProcess(CmdExec, "-c \"" + string.Format("chown {0}: {1}", Environment.UserName, CalvanexPgDbPath).Replace("\"", "\"\"") + "\"");
                    return;
                }

                string appName = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
                string specialFilePath = Path.Combine(CalvanexPgDbPath, "pg_logical", "replorigin_checkpoint");
                string arguments = string.Format("/c icacls \"{0}\" /grant \"{1}\":(OI)(CI)M", CalvanexPgDbPath, appName);
                // If pg_logical\replorigin_checkpoint exists, a second icacls is chained with
                // cmd's "&", so it runs whatever the first one returns.
                if(File.Exists(specialFilePath))
                    arguments += string.Format(" & icacls \"{0}\" /grant \"{1}\":(OI)(CI)M", specialFilePath, appName);
                ExecuteProcess(CmdExec, arguments);
            }
            catch(Exception e)
            {
                Log.ErrorFormat("Failed to change DB folder privilegues with message {0}:\n{1}.", e.Message, e.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Inits Postgre.
        /// </summary>
        /// <returns></returns>
        private void InitPostgreDb()
        {
            try
            {
                // Creates the cluster with superuser "postgres", UTF8 encoding and md5
                // authentication, reading the superuser password from the temporary file.
                string args = string.Format(" -D \"{0}\" -U postgres -E UTF8 -A md5 --pwfile \"{1}\"", CalvanexPgDbPath, PgPassFilePath);

                Log.InfoFormat("Initialization postgre DB is about to be started...");

                // ExecuteProcess throws on a nonzero exit code; the catch below logs it and
                // rethrows to InitDb.
                ExecuteProcess(PgInitDbExePath, args);

                Log.InfoFormat("Initialization postgre DB successfully finished...");
            }
            catch(Exception ex)
            {
                Log.ErrorFormat("Failed to initialize DB with message {0}:\n{1}.", ex.Message, ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Generates schema db.
        /// </summary>
        private void GenerateSchemaDb(bool insertPolicyMarks)
        {
            // Runs the platform executable as the SchemaGenerator utility module; the provider
            // enum and the bool are formatted by ToString, for example "PostgreSql" and "True".
            string args =
                string.Format(
                    "UtilityModules.SchemaGenerator /moduleName:{0} /dbName:{1} /culture:{2} /provider:\"{3}\" /prevertInitAfterNodeCreated:\"True\" /insertPolicyMarks:\"{4}\"",
                    ModuleName, DbName, CultureName, ModuleDatabaseProvider.PostgreSql, insertPolicyMarks);

            Log.InfoFormat("Schema generation is about to be started...");

            // Waits for the generator to exit, and throws if its exit code is nonzero.
            this.ExecuteProcess(PlatformPaths.Default.ExecutablePath, args);

            Log.InfoFormat("Schema generation successfully finished...");
        }

        /// <summary>
        /// Executes postgre "pg_ctl" executable with "start" or "stop" rule.
        /// </summary>
        /// <param name="start">if set to <c>true</c> then execute "start" rule to pg_ctl.exe; otherwise "stop".</param>
        private void ExecPostgre(bool start)
        {
            // Re-checks readiness so that a call for the state the server is already in only logs.
            bool isStarted = IsStarted();
            string stateMesage = start ? "started" : "stoped";
            // && binds tighter than ||, so this reads (start and running) or (stop and not
            // running).
            if(start && isStarted || !start && !isStarted)
            {
                Log.InfoFormat("Postgre has been already {0}...", stateMesage);
                return;
            }

            // -o hands "-p <port>" to the server so it listens on the connection-string port; port
            // 5433 gives -D "<dir>" -o "-p 5433" start.
            string args = string.Format("-D \"{0}\" -o \"-p {1}\" {2}", CalvanexPgDbPath, GetPort(), start ? "start" : "stop");
            Log.InfoFormat("Postgre is about to be {0}...", stateMesage);

            // A stop is waited on; a start is not, and the fixed 2-second sleep below is the only
            // pause before returning, with no readiness check.
            ExecuteProcess(PgCtlExePath, args, !start);

            if(start)
                Thread.Sleep(2000);

            Log.InfoFormat("Postgre has been {0}...", stateMesage);
        }

        /// <summary>
        /// Turns a nonzero code from ProcessUtil into a logged exception carrying the captured
        /// output and error text.
        /// </summary>
        private void ExecuteProcess(string exeFilePath, string args, bool waitForExit = true)
        {
            string output;
            string error;
            if(ProcessUtil.ExecuteProcess(exeFilePath, args, out output, out error, waitForExit) != 0)
            {
                Log.ErrorFormat("Failed to execute process {0} with arguments {1}", exeFilePath, args);
                throw new Exception(string.Format("Process fails with\n\tOutput:\n {0}\n\tError:{1}", output, error));
            }
        }

        private string GetHostname()
        {
            // Captures everything after "Host=" up to the next semicolon; the match is
            // case-sensitive, so "host=" yields an empty string.
            Regex hostRegEx = new Regex("Host=(?<host>[^;]*)");
            return hostRegEx.Match(ConnectionString).Groups["host"].Value;
        }

        private string GetPort()
        {
            // \w* accepts only letters, digits and underscore, so "Port=5432;" yields "5432".
            Regex portRegEx = new Regex("Port=(?<port>\\w*)");
            return portRegEx.Match(ConnectionString).Groups["port"].Value;
        }

        private string GetUsername()
        {
            // Same character class as the port: "Username=app.user" yields "app".
            Regex userNameRegEx = new Regex("Username=(?<username>\\w*)");
            return userNameRegEx.Match(ConnectionString).Groups["username"].Value;
        }
    }
}
