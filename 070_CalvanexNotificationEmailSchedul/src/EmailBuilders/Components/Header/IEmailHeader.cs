/*
 * Header contract: four text fields placed into header tags, plus the background theme.
 */
namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Header
{
    public interface IEmailHeader
    {
        string Title { get; set; }

        string Appeal { get; set; }

        string Prologue { get; set; }

        string SubTitle { get; set; }

        HeaderTheme HeaderTheme { get; set; }
    }
}
