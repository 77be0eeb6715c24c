/*
 * A photo URL with its time and reason; TimestampStr renders the time as day.month.year with
 * 24-hour hours, minutes and seconds.
 */
using System;

namespace Calvanex.Domain.Exam
{
    public class PhotoResult
    {
        public string Url { get; set; }
        public DateTime Timestamp { get; set; }
        public PhotoReason Reason { get; set; }
        public string TimestampStr => Timestamp.ToString("dd.MM.yyyy HH:mm:ss");
    }
}
