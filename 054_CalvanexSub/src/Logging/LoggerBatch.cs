using Microsoft.Extensions.Logging;

namespace Calvanex.Sub.Logging
{
    public class LoggerBatch : ILoggerBatch
    {
        private readonly ILogger _log;

        public LoggerBatch(ILogger log)
        {
            _log = log;
        }

        /// <summary>
        /// Flushes a pending summary once the interval has passed. It does nothing while no repeat
        /// has set Since or while the count is zero.
        /// </summary>
        public void CollectLogs(string message, LogBatch batch)
        {
            if (batch.Since == default)
                return;

            if (batch.CheckIfTimePassed() && batch.Count > 0)
            {
                _log.LogError(batch.ReplaceBatchCount(message) + " Ex: [" + batch.LastException + "]");
                batch.Count = 0;
            }
        }

        /// <summary>
        /// A new exception text flushes any pending summary, is logged at once and becomes the
        /// baseline. A repeat is counted and logged only after the interval since the first repeat,
        /// and then the count resets. With the default 5 minutes, the same exception every second
        /// gives one entry now and then one about every five minutes.
        /// </summary>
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

                batch.LastMessage = message;
                message = batch.ReplaceBatchCount(message);
                _log.LogError(message + " Ex: [" + exceptionMessage + "]");
                batch.LastException = exceptionMessage;
            }
            else // Такое исключение уже было до этого
            {
                // Since marks the first repeat of a run, and CheckIfTimePassed measures from it.
                if (batch.Count == 0) // Если это первое такое исключение, то запомнить время.
                    batch.Since = DateTime.Now;

                batch.Count++;

                if (batch.CheckIfTimePassed())
                {
                    message = batch.ReplaceBatchCount(message);
                    _log.LogError(message + " Ex: [" + exceptionMessage + "]");
                    batch.Count = 0;
                }
            }
        }
    }

    /// <summary>
    /// Хранит данные для пакетного логгирования одного и того же исключения.
    /// Нужно для того, чтобы при ошибках цикла не генерировался слишком большой файл логов при одном и том же исключении в огромном количестве итераций.
    /// </summary>
    public class LogBatch
    {
        public LogBatch()
        {
            IntervalInMinutes = 5;

            LastException = "";
            LastMessage = "";
        }

        /// <summary>
        /// Количество возникновения одного и того же исключения.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Интервал в минутах, при котором лог будет записан даже при одном и том же исключении в бесконечном цикле.
        /// </summary>
        public int IntervalInMinutes { get; set; }

        /// <summary>
        /// Последнее исключение в виде строки.
        /// </summary>
        public string LastException { get; set; }

        /// <summary>
        /// Последний лог.
        /// </summary>
        public string LastMessage { get; set; }

        /// <summary>
        /// Время запоминания, когда стало не равно <see cref="Count" /> нулю.
        /// </summary>
        public DateTime Since { get; set; }

        /// <summary>
        /// Проверяет является ли текущее исключение таким же как и предыдущее.
        /// </summary>
        /// <param name="e">Текущее исключение.</param>
        /// <returns>True - если еще не было этого исключения.</returns>
        public bool CheckIfNotRepeatedException(string e)
        {
            // An empty baseline makes every exception count as new, so the first one is always
            // logged in full.
            return string.IsNullOrEmpty(LastException) || e != LastException;
        }

        /// <summary>
        /// Проверяет <see cref="IntervalInMinutes" /> на допустимость для вывода лога.
        /// </summary>
        /// <returns>True - лог можно выводить.</returns>
        public bool CheckIfTimePassed()
        {
            // Uses local time and a strict comparison, so exactly IntervalInMinutes has not yet
            // passed.
            return (DateTime.Now - Since).TotalMinutes > IntervalInMinutes;
        }

        /// <summary>
        /// Заменяет счетчик на лог.
        /// </summary>
        /// <param name="message">Плейсхолдер - задается в настройках.</param>
        /// <returns>Готовый лог.</returns>
        public string ReplaceBatchCount(string message)
        {
            // A count of 0 or 1 removes the placeholder. Count 7 with Since 14:05 gives " [7 times
            // since 14:05]".
            if (Count <= 1)
                return message.Replace("[batch_count]", "");

            return message.Replace("[batch_count]", $" [{Count} times since {Since:HH:mm}]");
        }
    }
}
