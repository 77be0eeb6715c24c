/*
 * Declares collecting a log message into a LogBatch, optionally with an exception.
 */
using System;

namespace Calvanex.Auth.Logging
{
    public interface ILoggerBatch
    {
        void CollectLogs(string message, LogBatch batch);
        void CollectLogs(string message, LogBatch batch, Exception e);
    }
}
