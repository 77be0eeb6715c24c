using System;
using Microsoft.Extensions.Logging;

namespace Calvanex.Auth.Logging
{
    public class LoggerBatch : ILoggerBatch
    {
        private readonly ILogger _log;

        public LoggerBatch(ILogger log)
        {
            _log = log;
        }

        /* Используется для подсчёта повторяющихся ошибок за определённый промежуток времени. */
        public void CollectLogs(string message, LogBatch batch)
        {
            // Since is unset until a repeat has been counted, so there is nothing to flush.
            if (batch.Since == default) return;
            // Repeats whose window has closed are flushed with the current message and the stored
            // exception text.
            if (batch.CheckIfTimePassed() && batch.Count > 0) // Промежуток времени закончился, заваливаю последним запросом
            {
                _log.LogError(batch.ReplaceBatchCount(message) + " Ex: [" + batch.LastException + "]");
                batch.Count = 0;
            }
        }

        /// <summary>
        /// A new exception text is logged at once. Identical repeats are only counted, and are
        /// logged once per window or when a different exception arrives.
        /// </summary>
        public void CollectLogs(string message, LogBatch batch, Exception exception)
        {
            string exceptionMessage = exception.ToString(); // Convert current exception to string and compare

            if (batch.CheckIfNotRepeatedException(exceptionMessage)) // if exception has changed
            {
                if (batch.Count > 0) // if previous exception was repeated, flush it
                {
                    _log.LogError(batch.ReplaceBatchCount(batch.LastMessage) + " Ex: [" + batch.LastException + "]");
                    batch.Count = 0;
                }

                batch.LastMessage = message;
                message = batch.ReplaceBatchCount(message);

                _log.LogError(message + " Ex: [" + exceptionMessage + "]"); // log current exception

                batch.LastException = exceptionMessage;
                return;
            }

            // The window starts at the first repeat, not at the original logged occurrence.
            if (batch.Count == 0) batch.Since = DateTime.Now;
            batch.Count++;
            if (batch.CheckIfTimePassed())
            {
                _log.LogError(batch.ReplaceBatchCount(message) + " Ex: [" + batch.LastException + "]");
                batch.Count = 0;
            }
        }
    }
}
