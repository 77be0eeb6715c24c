/*
 * Error logging that folds repeated exceptions into counted summaries kept in a LogBatch.
 */
using Microsoft.Extensions.Logging;

namespace Calvanex.Sink.Logging;

public interface ILoggerBatch
{
    void CollectLogs(string message, LogBatch batch);

    void CollectLogs(string message, LogBatch batch, Exception e);

    ILogger NativeLogger { get; }
}
