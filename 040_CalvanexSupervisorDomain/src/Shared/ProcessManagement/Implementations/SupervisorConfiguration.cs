/*
 * Holds the settings as read-only values fixed in the constructor. The five microservice strings
 * are split into path and port there, once, so every later read returns the parsed values.
 */
using System;

namespace Calvanex.Supervisor.Shared.ProcessManagement.Implementations
{
    /// <summary>
    /// The supervisor's settings. Each microservice is given as "relative path|port".
    /// </summary>
    public class SupervisorConfiguration : ISupervisorConfiguration
    {
        /// <summary>
        /// Each argument is stored as given, without validation, except the five microservice
        /// strings, which go through Split. A negative interval or retry count is kept as it is.
        /// </summary>
        public SupervisorConfiguration(int watchIntervalInMilliseconds, int pingMaxTimeoutInMilliseconds,
                                       int watchIntervalInMillisecondsAfterRestartNode, int checkThatPostgresIsStartedRetry,
                                       string connectionString, bool useExternalDb,
                                       string calvanexExamMicroservice, string calvanexSinkMicroservice,
                                       string calvanexAuthMicroservice, string calvanexSubMicroservice,
                                       string calvanexStatMicroservice, bool resolvePgActivityLogging)
        {
            WatchIntervalInMilliseconds = watchIntervalInMilliseconds;
            PingMaxTimeoutInMilliseconds = pingMaxTimeoutInMilliseconds;
            WatchIntervalInMillisecondsAfterRestartNode = watchIntervalInMillisecondsAfterRestartNode;
            // The Postgres manager uses this as the number of one-second waits after pg_ctl start.
            CheckThatPostgresIsStartedRetry = checkThatPostgresIsStartedRetry;
            // The Postgres manager opens this to test whether the server is up.
            ConnectionString = connectionString;
            UseExternalDb = useExternalDb;
            (CalvanexExamMicroserviceExePath, CalvanexExamMicroservicePort) = Split(calvanexExamMicroservice);
            (CalvanexSinkMicroserviceExePath, CalvanexSinkMicroservicePort) = Split(calvanexSinkMicroservice);
            (CalvanexAuthMicroserviceExePath, CalvanexAuthMicroservicePort) = Split(calvanexAuthMicroservice);
            (CalvanexSubMicroserviceExePath, CalvanexSubMicroservicePort) = Split(calvanexSubMicroservice);
            (CalvanexStatMicroserviceExePath, CalvanexStatMicroservicePort) = Split(calvanexStatMicroservice);
            ResolvePgActivityLogging = resolvePgActivityLogging;
        }

        public int WatchIntervalInMilliseconds { get; }
        public int PingMaxTimeoutInMilliseconds { get; }
        public int WatchIntervalInMillisecondsAfterRestartNode { get; }
        public int CheckThatPostgresIsStartedRetry { get; }
        public string ConnectionString { get; }
        public bool UseExternalDb { get; }
        public string CalvanexExamMicroserviceExePath { get; }
        public int CalvanexExamMicroservicePort { get; }
        public string CalvanexSinkMicroserviceExePath { get; }
        public int CalvanexSinkMicroservicePort { get; }
        public string CalvanexAuthMicroserviceExePath { get; }
        public int CalvanexAuthMicroservicePort { get; }
        public string CalvanexSubMicroserviceExePath { get; }
        public int CalvanexSubMicroservicePort { get; }
        public string CalvanexStatMicroserviceExePath { get; }
        public int CalvanexStatMicroservicePort { get; }
        public bool ResolvePgActivityLogging { get; }

        /// <summary>
        /// "path|port" gives the path and the port; a value without a valid port gives port 0,
        /// which the supervisor does not start.
        /// </summary>
        private static (string, int) Split(string value)
        {
            // A null value is treated as empty, giving an empty path and port 0.
            string[] parts = (value ?? "").Split('|');
            // "bin/exam|5001" gives port 5001, while "bin/exam" or "bin/exam|abc" gives 0. Parts
            // after a second '|' are ignored, so "x|5001|y" still gives 5001.
            int port = parts.Length > 1 && int.TryParse(parts[1], out int p) ? p : 0;
            // int.TryParse accepts spaces around the port, so "x| 5001" gives 5001, while the path
            // is kept exactly as written.
            return (parts[0], port);
        }
    }
}
