/*
 * Writes errors to an ILogger and collapses runs of the same exception. The caller's LogBatch
 * carries the count, start time, last message and last exception between calls. The three-argument
 * overload is called for each failure. The two-argument overload only flushes a pending count once
 * the batch reports its time has passed.
 */
using Microsoft.Extensions.Logging;

namespace Calvanex.Sink.Logging;

public class LoggerBatch : ILoggerBatch
{
    private readonly ILogger _log;

    public LoggerBatch(ILogger log)
    {
        _log = log;
    }

    public void CollectLogs(string message, LogBatch batch)
    {
        // An unset Since means no run of repeats has started, so there is nothing to flush.
        if (batch.Since == default) return;

        if (batch.CheckIfTimePassed() && batch.Count > 0)
        {
            _log.LogError(batch.ReplaceBatchCount(message) + " Ex: [" + batch.LastException + "]");
            batch.Count = 0;
        }
    }

    public void CollectLogs(string message, LogBatch batch, Exception exception)
    {
        var currentException = exception.ToString();

        // A different exception first flushes the pending summary for the previous message, then
        // logs the new one at once.
        if (batch.CheckIfNotRepeatedException(currentException))
        {
            if (batch.Count > 0)
            {
                _log.LogError(batch.ReplaceBatchCount(batch.LastMessage) + " Ex: [" + batch.LastException + "]");
                
                batch.Count = 0;
            }

            batch.LastMessage = message;
            message = batch.ReplaceBatchCount(message);
            _log.LogError(message + " Ex: [" + currentException + "]");

            
            // Set after logging, so the flush above still reports the previous exception, and
            // later identical exceptions count as repeats.
            batch.LastException = currentException;

            return;
        }

        // The first repeat opens the time window; Since is left as is when Count resets.
        if (batch.Count == 0) batch.Since = DateTime.Now;

        batch.Count++;

        // Once the window has passed, one summary line is logged and Count goes back to 0, so the
        // next repeat opens a new window.
        if (batch.CheckIfTimePassed())
        {
            _log.LogError(batch.ReplaceBatchCount(message) + " Ex: [" + batch.LastException + "]");
            
            batch.Count = 0;
        }
    }

    public ILogger NativeLogger => _log;
}
