using Microsoft.Extensions.Logging;

namespace Calvanex.Sink.Logging;
/// <summary>
/// This holds the state for one error source. Use one instance per call site, because LastException
/// decides what counts as a repeat.
/// </summary>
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
        // An empty LastException means nothing has been logged yet, so any exception counts as
        // new.
        return String.IsNullOrEmpty(LastException) || e != LastException;
    }

    public bool CheckIfTimePassed()
    {
        // The comparison is strictly greater, so at exactly IntervalInMinutes the interval has not
        // yet passed.
        return (DateTime.Now - Since).TotalMinutes > IntervalInMinutes;
    }
    public string ReplaceBatchCount(string message)
    {
        // For example, Count 7 with Since 14:02 gives " [7 times since 14:02]". A count of 0 or 1
        // just removes the placeholder.
        if(Count <= 1)
        {
            return message.Replace("[batch_count]", "");
        } else
        {
            return message.Replace("[batch_count]", $" [{Count} times since {Since.ToString("HH:mm")}]");
        }
    }
}
