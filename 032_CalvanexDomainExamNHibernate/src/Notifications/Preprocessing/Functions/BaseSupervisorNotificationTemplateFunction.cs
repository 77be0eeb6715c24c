/*
 * Answers the single supervisor-salutation condition from the SMTP settings, true when the
 * configured salutation is non-blank; every other condition name gives false, and no other
 * function is wrapped, so it can end a chain.
 */
using Rendarel.Notifications.Email.Contracts;

namespace Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions
{
    public class BaseSupervisorNotificationTemplateFunction : INotificationTemplateFunction
    {
        private const string CustomSupervisorsNotificationSalutationExists = "custom-supervisor-notification-salutation-exists()";

        private readonly EmailNotificationSmtpSettings _settings;

        public BaseSupervisorNotificationTemplateFunction(EmailNotificationSmtpSettings settings)
        {
            _settings = settings;
        }

        public bool Execute(string funcName, params string[] @params)
        {
            if (funcName.Contains(CustomSupervisorsNotificationSalutationExists))
                return !string.IsNullOrWhiteSpace(_settings.SupervisorsEmailNotificationSalutation);

            return false;
        }
    }
}
