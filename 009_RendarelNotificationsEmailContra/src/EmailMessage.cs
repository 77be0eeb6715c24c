/*
 * A message's subject and body, with IsHtml saying whether Body is HTML.
 */
namespace Rendarel.Notifications.Email.Contracts
{
    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public bool IsHtml { get; set; }
    }
}
