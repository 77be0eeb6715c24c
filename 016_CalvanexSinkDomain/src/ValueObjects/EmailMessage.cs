/*
 * Email content: subject, body text and a flag marking the body as HTML.
 */
using System.Security.Cryptography;

namespace Calvanex.Sink.Domain.ValueObjects
{
    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public bool IsHtml { get; set; }

    }
}
