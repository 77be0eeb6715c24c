/*
 * A contract for adding a log message to a LogBatch, optionally with an exception.
 */
namespace Calvanex.Exam.Logging;

public interface ILoggerBatch
{
    void CollectLogs(string message, LogBatch batch);

    void CollectLogs(string message, LogBatch batch, Exception e);
}
