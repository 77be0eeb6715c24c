namespace Rendarel.Notifications.Email.Contracts
{
    /// <summary>
    /// Sends e-mail notifications with the given SMTP settings (directly over SMTP, or handed to the
    /// e-mail worker over TCP or NetMQ).
    /// </summary>
    public interface INotificationService
    {
        void Send(EmailNotificationSmtpSettings notificationSettings, params EmailNotification[] notifications);
    }

    /// <summary>
    /// A notification service that hands the batches to the e-mail worker over a TCP socket.
    /// </summary>
    public interface INotificationServiceBasedOnTcpSocket : INotificationService
    {
    }
}
