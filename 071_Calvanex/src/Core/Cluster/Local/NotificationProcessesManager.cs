/*
 * Declares the mail transports and the contract for starting, stopping and switching the local
 * notification scheduler and worker processes. Every Exchange value carries a Display attribute
 * that takes its label from the NotificationTransport resources; SMTP has none. The start and
 * change methods receive the transport the worker should use.
 */
using System.ComponentModel.DataAnnotations;
using Calvanex.I18N.Briefing;

namespace Calvanex.Core.Cluster.Local
{
    public enum TransportType
    {
        SMTP,
        [Display(ResourceType = typeof(NotificationTransport), Name = "Exchange2007_SP1")]
        Exchange2007_SP1,
        [Display(ResourceType = typeof(NotificationTransport), Name = "Exchange2010")]
        Exchange2010,
        [Display(ResourceType = typeof(NotificationTransport), Name = "Exchange2010_SP1")]
        Exchange2010_SP1,
        [Display(ResourceType = typeof(NotificationTransport), Name = "Exchange2010_SP2")]
        Exchange2010_SP2,
        [Display(ResourceType = typeof(NotificationTransport), Name = "Exchange2013")]
        Exchange2013,
        [Display(ResourceType = typeof(NotificationTransport), Name = "Exchange2013_SP1")]
        Exchange2013_SP1,
    }
    public interface INotificationProcessesManager
    {
        void StartLocalNotificationSchedulerAndWorker(TransportType transport);
        void StopAllLocalNotificationProcesses();
        void ChangeNotificationWorker(TransportType transport);
    }
}
