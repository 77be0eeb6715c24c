/*
 * Kinds of scheduled target; Notification is the only value.
 */
namespace Calvanex.Notification.Email.Scheduler.TimeScheduler
{
    public enum Target
    {
        Notification
    }
}
