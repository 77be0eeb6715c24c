/*
 * Contract for throttled error logging, with or without a new exception to record.
 */
using System;

namespace Calvanex.Supervisor.Logging
{
    public interface ILoggerBatch
    {
        void CollectLogs(string message, LogBatch batch);

        void CollectLogs(string message, LogBatch batch, Exception e);
    }
}
