/*
 * Contract for collecting log messages into a LogBatch, with or without an exception.
 */
using System;

namespace Calvanex.Stat.Logging;

public interface ILoggerBatch
{
    void CollectLogs(string message, LogBatch batch);
    void CollectLogs(string message, LogBatch batch, Exception e);
}
