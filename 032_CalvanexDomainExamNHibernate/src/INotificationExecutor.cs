/*
 * Runs notification work started by a StartNotifyEvent.
 */
using Calvanex.Domain.Exam.NHibernate.Events;

namespace Calvanex.Domain.Exam.NHibernate
{
    public interface INotificationExecutor
    {
        void Notify(StartNotifyEvent startNotifyEvent);
    }
}
