/*
 * Default gives a plain body; Points adds a legend, names and markers.
 */
namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Content
{
    public enum ContentTheme
    {
        Default,
        Points
    }
}
