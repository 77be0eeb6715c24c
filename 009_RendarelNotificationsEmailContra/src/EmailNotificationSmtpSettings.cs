using System;
using Calvanex.Domain.Catalogue.Entities;

namespace Rendarel.Notifications.Email.Contracts
{
    /// <summary>
    /// The stored SMTP settings of a node with what its notifications need (node, locale, subjects,
    /// activation codes). Password holds the encrypted value until the worker decrypts it.
    /// </summary>
    public class EmailNotificationSmtpSettings
    {
        public TransportType Transport { get; set; }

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

        public string EmployeeEmailNotificationExamsList { get; set; }

        public string EmployeeEmailNotificationSalutation { get; set; }

        public string EmployeeEmailNotificationPassProfileExam { get; set; }

        public string SupervisorsEmailNotificationSalutation { get; set; }

        public string EmployeeNotificationSubject { get; set; }

        public string SupervisorNotificationSubject { get; set; }

        public string StudyFlowEmployeeNotificationSubject { get; set; }

        public string StudyFlowSupervisorNotificationSubject { get; set; }

        public string SuccessBackupNotificationSubject { get; set; }

        public string FailedBackupNotificationSubject { get; set; }

        public Guid NodeId { get; set; }

        public string NodeUrl { get; set; }

        public int NodePort { get; set; }

        public string UILocale { get; set; }

        public ActivationCodeInfo ActivationCodeInfo { get; set; }

        /// <summary>
        /// Set for a forced run: notifications go out whatever the dates.
        /// </summary>
        public bool ForceSend { get; set; }

        /// <summary>
        /// A forced run for employees only.
        /// </summary>
        public void SetForceSendOnlyForEmployees()
        {
            ForceSend = true;
            NotifyOption = NotifyOption.Employee;
        }
    }
}
