/*
 * Models one row of SMTP and notification settings for the 5.4.5 to 5.4.7 step. It covers the
 * server, credentials, senders, subjects and salutation texts, plus reminder timing and sending
 * switches.
 */
using ServiceStack.DataAnnotations;

namespace Calvanex.UpdatePolicies._5_4_5_to_5_4_7
{
    public class SmtpSettings_5_4_5_To_5_4_7
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Typed with TransportType_5_4_1_To_5_4_3 from the earlier step, so any change to that
        /// type also changes this model.
        /// </summary>
        public TransportType_5_4_1_To_5_4_3 TransportType { get; set; }
        public string ServerName { get; set; }
        public int ServerPort { get; set; }
        public string Login { get; set; }
        public string SenderEmail { get; set; }
        /// <summary>
        /// Upcoming and EarlyAccessUpcoming are strings while Overdue is an int, so any stored
        /// values must parse as these types.
        /// </summary>
        public string Upcoming { get; set; }
        public string EarlyAccessUpcoming { get; set; }
        public int Overdue { get; set; }
        public bool IncludeLoginAndPasswordIntoNotifications { get; set; }
        public string EmployeeEmailNotificationSalutation { get; set; }
        public string EmployeeEmailNotificationPassProfileExam { get; set; }
        public string EmployeeEmailNotificationExamsList { get; set; }
        public string SupervisorsEmailNotificationSalutation { get; set; }
        public string EmployeeNotificationSubject { get; set; }
        public string SupervisorNotificationSubject { get; set; }
        public string StudyFlowEmployeeNotificationSubject { get; set; }
        public string StudyFlowSupervisorNotificationSubject { get; set; }
        public bool ForAllNodes { get; set; }
        public string Password { get; set; }
        public bool UseSsl { get; set; }
        public int NotifyOptionNumber { get; set; }
        public bool DisableAutomaticSending { get; set; }
    }
}
