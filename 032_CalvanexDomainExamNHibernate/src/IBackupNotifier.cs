/*
 * Sends a notification about a backup: one method for failure, one for success.
 */
using Calvanex.Domain.Exam.NHibernate.Events;

namespace Calvanex.Domain.Exam.NHibernate
{
    public interface IBackupNotifier
    {
        void SendNotificationOfFailedBackup(FailedBackupNotificationEvent message);
        void SendNotificationOfSuccessBackup(SuccessBackupNotificationEvent message);
    }
}
