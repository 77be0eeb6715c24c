/*
 * Central constants for the supervisor: kebab-case setting keys and, under Default-prefixed names,
 * fallback values that pair with them by name, covering watch and ping timing, the PostgreSQL
 * retry count and connection, five microservice entries and activity logging. Every member is a
 * compile-time constant.
 */
namespace Calvanex.Supervisor
{
    public static class Consts
    {
        public const string WatchIntervalInMilliseconds = "watch-interval-in-milliseconds";
        public const string PingMaxTimeoutInMilliseconds = "ping-max-timeout-in-milliseconds";
        public const string WatchIntervalInMillisecondsAfterRestartNode = "watch-interval-in-milliseconds-after-restart-node";
        public const string CheckThatPostgresIsStartedRetry = "check-that-postgres-is-started-retry";
        public const string UseExternalDb = "use-external-db";
        public const string ConnectionString = "connection-string";
        
        public const string CalvanexExamMicroservice = "calvanex-exam-microservice";
        public const string CalvanexSinkMicroservice = "calvanex-sink-microservice";
        public const string CalvanexAuthMicroservice = "calvanex-auth-microservice";
        public const string CalvanexSubMicroservice = "calvanex-sub-microservice";
        public const string CalvanexStatMicroservice = "calvanex-stat-microservice";

        public const string ResolvePgActivityLogging = "resolve-pg-activity-logging";

        public const string DefaultIPAddress = "127.0.0.1";
        public const int DefaultWatchIntervalInMilliseconds = 3000;
        /// <summary>
        /// 120000 ms is two minutes.
        /// </summary>
        public const int DefaultPingMaxTimeoutInMilliseconds = 120000;
        public const int DefaultWatchIntervalInMillisecondsAfterRestartNode = 3000 * 60; // 180 sec
        /// <summary>
        /// This is a count of attempts, not a time.
        /// </summary>
        public const int DefaultCheckThatPostgresIsStartedRetry = 100;
        public const bool DefaultUseExternalDb = false;

        /// <summary>
        /// Each value is a relative path, then a pipe, then a number; the five numbers run in
        /// sequence from 9045 to 9049, one per service key above.
        /// </summary>
        public const string DefaultCalvanexExamMicroservice = "microservices/Calvanex.Exam/Calvanex.Exam|9045";
        public const string DefaultCalvanexSinkMicroservice = "microservices/Calvanex.Sink/Calvanex.Sink|9046";
        public const string DefaultCalvanexAuthMicroservice = "microservices/Calvanex.Auth/Calvanex.Auth|9047";
        public const string DefaultCalvanexSubMicroservice = "microservices/Calvanex.Sub/Calvanex.Sub|9048";
        public const string DefaultCalvanexStatMicroservice = "microservices/Calvanex.Stat/Calvanex.Stat|9049";

        /// <summary>
        /// Search Path puts the schema name in double quotes inside single quotes, so PostgreSQL
        /// reads it as a quoted, case-sensitive identifier instead of folding it to lower case.
        /// </summary>
        public const string DefaultConnectionString =
            "Host=127.0.0.1;Port=5555;Username=postgres;Password=DB_PASSWORD_PLACEHOLDER;" +
            "Database=Calvanex;Search Path='\"CalvanexCatalogue\"'";

        public const bool DefaultResolvePgActivityLogging = false;
    }
}
