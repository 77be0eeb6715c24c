namespace Calvanex.Domain.Exam.NHibernate.Events
{
    /// <summary>
    /// Payload for SuccessBackupNotification; NodeUrl is filled in by the notifier.
    /// </summary>
    public class SuccessBackupNotificationEvent
    {
        public string[] EmailAddress { get; set; }
        public string NodeUrl { get; set; }
    }
}
