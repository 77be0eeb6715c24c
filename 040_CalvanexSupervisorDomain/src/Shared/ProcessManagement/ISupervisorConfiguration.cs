/*
 * Exposes the supervisor's settings. These are the watch and ping timings in milliseconds, the
 * Postgres start retry count, the connection string and the external database flag. They also
 * include an executable path and a port for each of five microservices, and a flag for resolving
 * Postgres activity logging.
 */
namespace Calvanex.Supervisor.Shared.ProcessManagement
{
    public interface ISupervisorConfiguration
    {
        int WatchIntervalInMilliseconds { get; }
        int PingMaxTimeoutInMilliseconds { get; }
        int WatchIntervalInMillisecondsAfterRestartNode { get; }
        int CheckThatPostgresIsStartedRetry { get; }
        string ConnectionString { get; }
        bool UseExternalDb { get; }
        string CalvanexExamMicroserviceExePath { get; }
        int CalvanexExamMicroservicePort { get; }
        string CalvanexSinkMicroserviceExePath { get; }
        int CalvanexSinkMicroservicePort { get; }
        string CalvanexAuthMicroserviceExePath { get; }
        int CalvanexAuthMicroservicePort { get; }
        string CalvanexSubMicroserviceExePath { get; }
        int CalvanexSubMicroservicePort { get; }
        string CalvanexStatMicroserviceExePath { get; }
        int CalvanexStatMicroservicePort { get; }
        bool ResolvePgActivityLogging { get; }
    }
}
