/*
 * Holds the state LoggerBatch uses to collapse repeated identical exceptions into periodic summary
 * log lines: the last exception and message, how many repeats since when, and the reporting
 * interval.
 */
using System;

namespace Calvanex.Exam.Logging
{
    public class LogBatch
    {
        public LogBatch()
        {
            // По умолчанию, изменяемый параметр, показывает через какое количество минут мы выдадим сообщения о том, что все еще не выполняется предположение
            IntervalInMinutes = 5;
            LastException = "";
            LastMessage = "";
        }

        public int Count { get; set; }
        public int IntervalInMinutes { get; set; }
        public string LastException { get; set; }
        public string LastMessage { get; set; }
        public DateTime Since { get; set; }

        public bool CheckIfNotRepeatedException(string e)
        {
            return string.IsNullOrEmpty(LastException) || e != LastException;
        }

        public bool CheckIfTimePassed()
        {
            // Uses local time; while Since is still at its default, this is true with the default
            // interval.
            return (DateTime.Now - Since).TotalMinutes > IntervalInMinutes;
        }

        public string ReplaceBatchCount(string message)
        {
            // Example: Count 3 and Since 14:05 turn "send failed[batch_count]." into "send failed
            // [3 times since 14:05].".
            if (Count <= 1)
            {
                return message.Replace("[batch_count]", "");
            }
            else
            {
                return message.Replace("[batch_count]", $" [{Count} times since {Since:HH:mm}]");
            }
        }
    }
}
