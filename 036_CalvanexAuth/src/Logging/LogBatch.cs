/*
 * Holds state for one stream of repeated errors: a repeat count, when counting began, the last
 * exception and message text, and an interval that defaults to five minutes.
 */
using System;

namespace Calvanex.Auth.Logging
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
            return (DateTime.Now - Since).TotalMinutes > IntervalInMinutes;
        }

        public string ReplaceBatchCount(string message)
        {
            // With Count 3 and Since 14:05 the placeholder becomes " [3 times since 14:05]"; with
            // Count 0 or 1 it is simply removed.
            return Count <= 1 ? message.Replace("[batch_count]", "") : message.Replace("[batch_count]", $" [{Count} times since {Since:HH:mm}]");
        }
    }
}
