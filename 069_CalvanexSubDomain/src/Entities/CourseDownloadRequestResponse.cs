/*
 * Holds the server reply to a course download request and can wait out the estimated preparation
 * time before the download goes on.
 */
namespace Calvanex.Sub.Domain.Entities;

public class CourseDownloadRequestResponse
{
    public string ClientId { get; set; }
    public string RequestId { get; set; }
    public long? EstimatedSize { get; set; }
    public long? EstimatedTime { get; set; }
    public DateTime? Timestamp { get; set; }

    public async Task WaitIfNeededAsync(DateTime now)
    {
        if (!Timestamp.HasValue)
            return;

        if (!EstimatedTime.HasValue)
            return;

        var requestTimestamp = Timestamp.Value;
        var requestTimeout = requestTimestamp.AddMilliseconds(EstimatedTime.Value);
        if (requestTimeout <= now) return;

        // Waits the whole estimate, with a floor of 10 seconds, rather than the time left until
        // the deadline; an estimate of 3000 ms waits 10000 ms.
        var delayTime = (int) EstimatedTime.Value;
        if (delayTime < 10000) delayTime = 10000;

        await Task.Delay(delayTime).ConfigureAwait(false);
    }
}
