/*
 * Header values inserted into the header resource; HeaderTheme picks the blue or red background.
 */
namespace Calvanex.Notification.Email.Scheduler.EmailBuilders.Components.Header
{
    public class Header : IEmailHeader
    {
        public string Title { get; set; }

        public string Appeal { get; set; }

        public string Prologue { get; set; }

        public string SubTitle { get; set; }

        public HeaderTheme HeaderTheme { get; set; }
    }
}
