/*
 * Suppresses runs of identical exceptions. A new exception text is logged at once, while identical
 * repeats are only counted; the count is written out once the interval has passed, on the next
 * repeat or through the message-only overload. The caller owns the LogBatch and must pass the same
 * instance on every call.
 */
using Calvanex.Stat.Logging;

namespace Calvanex.Stat.Logging;
public class LoggerBatch : ILoggerBatch
{
    private readonly Microsoft.Extensions.Logging.ILogger _log;
    public LoggerBatch(Microsoft.Extensions.Logging.ILogger log)
    {
        _log = log;

    }
    public void CollectLogs(string message, LogBatch batch)
    {
        // A batch that has never started a run has nothing to flush.
        if (batch.Since == default(DateTime))
        {
            return;
        }
        if (batch.CheckIfTimePassed() && batch.Count > 0)
        {
            _log.LogError(batch.ReplaceBatchCount(message) + " Ex: [" + batch.LastException + "]");
            batch.Count = 0;
        }
    }

    public void CollectLogs(string message, LogBatch batch, Exception exception)
    {
        var exceptionMessage = exception.ToString();
        if (batch.CheckIfNotRepeatedException(exceptionMessage))
        {

            if (batch.Count > 0)
            {
                _log.LogError(batch.ReplaceBatchCount(batch.LastMessage) + " Ex: [" + batch.LastException + "]");
                batch.Count = 0;
            }
            _log.LogError(batch.ReplaceBatchCount(message) + " Ex: [" + exceptionMessage + "]");

            batch.LastException = exceptionMessage;
            batch.LastMessage = message;
        }
        else
        {
            if (batch.Count == 0)
            {
                // Since marks the first repeat of a run. With the default 5 minutes, three quick
                // repeats and then a fourth six minutes later log "[4 times since HH:mm]" and
                // reset Count.
                batch.Since = DateTime.Now;
            }
            batch.Count++;
            if (batch.CheckIfTimePassed())
            {
                _log.LogError(batch.ReplaceBatchCount(message) + " Ex: [" + batch.LastException + "]");
                batch.Count = 0;
            }
        }

    }
}
