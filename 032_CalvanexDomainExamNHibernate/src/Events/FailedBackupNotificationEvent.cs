using System;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    /// <summary>
    /// Payload for FailedBackupNotification; NodeUrl is filled in by the notifier before the
    /// notices are made.
    /// </summary>
    public class FailedBackupNotificationEvent
    {
        public string[] EmailAddress { get; set; }
        public DateTime FailedAt { get; set; }
        public string Message { get; set; }
        public string NodeUrl { get; set; }
    }
}
