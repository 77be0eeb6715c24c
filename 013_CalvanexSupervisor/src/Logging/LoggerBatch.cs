/*
 * Folds repeated errors into summary lines. A new exception is logged at once, while repeats of
 * the same text are counted in the LogBatch and written as one line when its time check passes.
 * The overload without an exception only flushes a pending count, so a summary can appear even
 * when no further repeat arrives. All state between calls lives in the LogBatch.
 */
using System;
using Microsoft.Extensions.Logging;

namespace Calvanex.Supervisor.Logging
{
    public class LoggerBatch : ILoggerBatch
    {
        private readonly ILogger _log;

        public LoggerBatch(ILogger log)
        {
            _log = log;
        }

        public void CollectLogs(string message, LogBatch batch)
        {
            // Since stays at its default until a first repeat is counted, so before that there is
            // nothing to flush.
            if (batch.Since == default(DateTime)) return;

            if (batch.CheckIfTimePassed())
            {
                if (batch.Count > 0)
                {
                    _log.LogError(batch.ReplaceBatchCount(message) + " Ex: [" + batch.LastException + "]");
                    batch.Count = 0;
                }
            }
        }

        public void CollectLogs(string message, LogBatch batch, Exception exception)
        {
            var exceptionText = exception.ToString();
            if (batch.CheckIfNotRepeatedException(exceptionText))
            {
                // закрываем ранее остававшийся незафиксированным в лог блок ошибочных сообщений
                if (batch.Count > 0)
                {
                    _log.LogError(batch.ReplaceBatchCount(batch.LastMessage) + " Ex: [" + batch.LastException + "]");
                    batch.Count = 0;
                }

                // The raw text is stored so that a later flush can apply its own count.
                batch.LastMessage = message;
                message = batch.ReplaceBatchCount(message);
                _log.LogError(message + " Ex: [" + exceptionText + "]");
                batch.LastException = exceptionText;
                return;
            }

            // Example: the same exception arrives three times. The first is logged directly, the
            // second sets Since and Count to 1, and the third makes Count 2. One line is written
            // only once CheckIfTimePassed is true, and then Count goes back to 0.
            if (batch.Count == 0) batch.Since = DateTime.Now;

            batch.Count += 1;
            if (batch.CheckIfTimePassed())
            {
                _log.LogError(batch.ReplaceBatchCount(message) + " Ex: [" + batch.LastException + "]");
                batch.Count = 0;
            }
        }
    }
}
