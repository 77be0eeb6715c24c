namespace Calvanex.Sub.Logging
{
    /// <summary>
    /// Logs the errors of a background loop, one entry for a run of the same exception.
    /// </summary>
    public interface ILoggerBatch
    {
        void CollectLogs(string message, LogBatch batch);
        void CollectLogs(string message, LogBatch batch, Exception exception);
    }
}
