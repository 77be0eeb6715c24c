/*
 * Header background choice, mapped to the builder's Blue and Red colour constants.
 */
namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Header
{
    public enum HeaderTheme
    {
        Blue,
        Red
    }
}
