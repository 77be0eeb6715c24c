/*
 * Builds the email notification SMTP settings for the node the current module is executing on. It
 * looks up the current settings entity for that node id and returns null when there is none or it
 * has id 0. Otherwise it loads the entity again by id and copies its fields into a new
 * EmailNotificationSmtpSettings object.
 */
using JALNOTIX.Core;
using Rendarel.Notifications.Email.Contracts;
using Calvanex.Domain.Catalogue.Smtp;

namespace Calvanex.Domain.LearningCenter
{
    public class SimpleEmailNotificationSmtpSettingsProvider : IEmailNotificationSmtpSettingsProvider
    {
        private readonly ISmtpSettingsRepository _smtpSettingsRepository;

        public SimpleEmailNotificationSmtpSettingsProvider(ISmtpSettingsRepository smtpSettingsRepository)
        {
            _smtpSettingsRepository = smtpSettingsRepository;
        }

        public EmailNotificationSmtpSettings Get()
        {
            // Settings are scoped per node: the id comes from the executing module's context, so
            // callers need that context to be set.
            Calvanex.Domain.Catalogue.Entities.SmtpSettings smtpSettings = _smtpSettingsRepository.GetCurrent(PContext.ExecutingModule.Context.NodeData.Id);
            // An entity with Id 0 counts as absent, the same as null, so callers must handle a
            // null result meaning no SMTP configuration.
            if (null == smtpSettings || 0 == smtpSettings.Id)
            {
                return null;
            }
            // The entity is fetched a second time by id, and the mapping below reads only this
            // copy.
            smtpSettings = _smtpSettingsRepository.GetById(smtpSettings.Id);
            // Password takes the stored EncryptedPassword value as it stands, NotifyOption is cast
            // straight from the stored number, and the two upcoming lists come from the entity's
            // conversion helpers.
            return new EmailNotificationSmtpSettings()
            {
                ServerName = smtpSettings.ServerName,
                ServerPort = smtpSettings.ServerPort,
                Login = smtpSettings.Login,
                Password = smtpSettings.EncryptedPassword,
                UseSsl = smtpSettings.UseSsl,
                DisableAutomaticSending = smtpSettings.DisableAutomaticSending,
                NotifyOption = (NotifyOption)smtpSettings.NotifyOptionNumber,
                SenderEmail = smtpSettings.SenderEmail,
                Upcoming = smtpSettings.GetUpcommingAsInts(),
                EarlyAccessUpcoming = smtpSettings.GetEarlyAccessUpcommingAsInts(),
                Overdue = smtpSettings.Overdue,
                IncludeLoginAndPasswordIntoNotifications = smtpSettings.IncludeLoginAndPasswordIntoNotifications,
                Transport = smtpSettings.TransportType,
                EmployeeEmailNotificationExamsList = smtpSettings.EmployeeEmailNotificationExamsList,
                EmployeeEmailNotificationSalutation = smtpSettings.EmployeeEmailNotificationSalutation,
                EmployeeEmailNotificationPassProfileExam = smtpSettings.EmployeeEmailNotificationPassProfileExam,
                SupervisorsEmailNotificationSalutation = smtpSettings.SupervisorsEmailNotificationSalutation,
                EmployeeNotificationSubject = smtpSettings.EmployeeNotificationSubject,
                SupervisorNotificationSubject = smtpSettings.SupervisorNotificationSubject,
                StudyFlowEmployeeNotificationSubject = smtpSettings.StudyFlowEmployeeNotificationSubject,
                StudyFlowSupervisorNotificationSubject = smtpSettings.StudyFlowSupervisorNotificationSubject
            };
        }
    }
}
