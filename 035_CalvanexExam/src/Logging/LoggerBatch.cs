using Microsoft.Extensions.Logging;
using System;

namespace Calvanex.Exam.Logging;

public class LoggerBatch : ILoggerBatch
{
    private readonly ILogger _log;

    public LoggerBatch(ILogger log)
    {
        _log = log;
    }

    // Собирает сообщения пакетами, если нужно
    public void CollectLogs(string message, LogBatch batch)
    {
        // Since is set only at the first repeat, so until then there is nothing pending to flush.
        if (batch.Since == default)
        {
            return;
        }

        // Count is reset and Since is left alone; the next repeat restarts Since because Count is
        // 0.
        if (batch.CheckIfTimePassed() && batch.Count > 0)
        {
            _log.LogError(batch.ReplaceBatchCount(message) + " Ex: [" + batch.LastException + "]");
            batch.Count = 0;
        }
    }

    // Собирает сообщения пакетами, если нужно
    public void CollectLogs(string message, LogBatch batch, Exception exception)
    {
        // Compared as full text including the stack trace, so the same type thrown from elsewhere
        // counts as a new exception.
        var exceptionString = exception.ToString();

        //  Если exception не такой же как предыдущий, то нужно вывести сообщение и exception предыдущего
        if (batch.CheckIfNotRepeatedException(exceptionString))
        {
            // Говорю так как по умолчанию Count равен 0, а начало равно DateTime.Min(0001-01-01 00:00:00)
            if (batch.Count > 0)
            {
                // Flushes pending repeats of the previous exception under its own message before
                // the new one is logged.
                _log.LogError(batch.ReplaceBatchCount(batch.LastMessage) + " Ex: [" + batch.LastException + "]");
                batch.Count = 0;
            }
            batch.LastMessage = message;
            message = batch.ReplaceBatchCount(message);

            _log.LogError(message + " Ex: [" + exceptionString + "]");
            batch.LastException = exceptionString;
        }
        else
        {
            if (batch.Count == 0)  // иначе Start может устареть
            {
                batch.Since = DateTime.Now;
            }
            batch.Count += 1;

            // With the 5-minute default, repeats from 10:00 log one line "[N times since 10:00]"
            // at the first repeat after 10:05.
            if (batch.CheckIfTimePassed())
            {
                _log.LogError(batch.ReplaceBatchCount(message) + " Ex: [" + batch.LastException + "]");
                batch.Count = 0;
            }
        }
    }
}
