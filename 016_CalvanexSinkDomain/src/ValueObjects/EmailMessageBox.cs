/*
 * Holds one email address, used for both senders and receivers.
 */
namespace Calvanex.Sink.Domain.ValueObjects
{
    public class EmailMessageBox
    {
        public string EmailAddress { get; set; }
    }
}
