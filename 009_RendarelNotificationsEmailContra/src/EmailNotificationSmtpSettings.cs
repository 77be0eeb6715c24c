using System;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.NonPersisted;

namespace Rendarel.Notifications.Email.Contracts
{
    /// <summary>
    /// The SMTP server and notification settings of one node as the notification services and the
    /// e-mail templates read them (filled from the node's SmtpSettings and configuration). Password
    /// is the stored (encrypted) one.
    /// </summary>
    public class EmailNotificationSmtpSettings
    {
        public string ServerName { get; set; }
        public int ServerPort { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public bool UseSsl { get; set; }
        public bool DisableAutomaticSending { get; set; }
        public NotifyOption NotifyOption { get; set; }
        public string SenderEmail { get; set; }
        public int[] Upcoming { get; set; }
        public int[] EarlyAccessUpcoming { get; set; }
        public int Overdue { get; set; }
        public bool IncludeLoginAndPasswordIntoNotifications { get; set; }
        public TransportType Transport { get; set; }
        public string EmployeeEmailNotificationExamsList { get; set; }
        public string EmployeeEmailNotificationSalutation { get; set; }
        public string EmployeeEmailNotificationPassProfileExam { get; set; }
        public string SupervisorsEmailNotificationSalutation { get; set; }
        public string EmployeeNotificationSubject { get; set; }
        public string SupervisorNotificationSubject { get; set; }
        public string StudyFlowEmployeeNotificationSubject { get; set; }
        public string StudyFlowSupervisorNotificationSubject { get; set; }
        public Guid NodeId { get; set; }
        public string NodeUrl { get; set; }
        public int NodePort { get; set; }
        public string UILocale { get; set; }
        public ActivationCodeInfo ActivationCodeInfo { get; set; }
    }
}
