namespace Rendarel.Notifications.Email.Contracts
{
    public interface INotificationService
    {
        void Send(EmailNotificationSmtpSettings notificationSettings, params EmailNotification[] notifications);
    }

    /// <summary>
    /// Marks the sender that hands batches to a worker over a TCP socket.
    /// </summary>
    public interface INotificationServiceBasedOnTcpSocket
    {
    }
}
