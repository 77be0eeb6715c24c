/*
 * Keeps the state used to batch repeated log messages: a count, the batch start time, the last
 * exception and message, and an interval that defaults to five minutes.
 */
using System;

namespace Calvanex.Supervisor.Logging
{
    public class LogBatch
    {
        public LogBatch()
        {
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
            // Since starts as DateTime.MinValue, so the check is true until the caller sets it.
            return (DateTime.Now - Since).TotalMinutes > IntervalInMinutes;
        }

        public string ReplaceBatchCount(string message)
        {
            // With Count 3 and Since 14:05, "[batch_count]" becomes " [3 times since 14:05]". With
            // a Count of 0 or 1 the placeholder is simply removed.
            return Count > 1 ? message.Replace("[batch_count]", $" [{Count} times since {Since:HH:mm}]") : message.Replace("[batch_count]", "");
        }

    }
}
