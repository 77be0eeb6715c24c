/*
 * Answers template conditions for employee notifications from the SMTP notification settings plus
 * a password and a group-responsible email given at construction. Execute tests the condition text
 * against each known function name in turn with Contains, so the name may be surrounded by other
 * condition text, and the first match decides. It wraps no other function and returns false for
 * any unknown name, so it can sit at the end of a chain of wrapping functions. Blank or
 * whitespace-only values count as absent.
 */
using System;
using Rendarel.Notifications.Email.Contracts;

namespace Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions
{
    public class BaseEmployeeNotificationTemplateFunction : INotificationTemplateFunction
    {
        private const string CustomEmployeeNotificationSalutationExists = "custom-employee-notification-salutation-exists()";
        private const string CustomPassProfileExamExists = "custom-pass-profile-exam-exists()";
        private const string CustomEmployeeNotificationExamsListExists = "custom-employee-notification-exams-list-exists()";
        private const string IncludeLoginIfExists = "include-login-if-allowed()";
        private const string IncludePasswordIfExistsAndAllowed = "include-password-if-exists-and-allowed()";
        private const string HasEmployeeGroupResponsibleEmail = "has-employee-group-responsible-email()";

        private readonly EmailNotificationSmtpSettings _settings;
        private readonly string _password;
        private readonly string _employeeGroupResponsibleEmail;

        public BaseEmployeeNotificationTemplateFunction(EmailNotificationSmtpSettings settings, string password, string employeeGroupResponsibleEmail)
        {
            _settings = settings;
            _password = password;
            _employeeGroupResponsibleEmail = employeeGroupResponsibleEmail;
        }

        public bool Execute(string funcName, params string[] @params)
        {
            if (funcName.Contains(CustomEmployeeNotificationSalutationExists))
                return !string.IsNullOrWhiteSpace(_settings.EmployeeEmailNotificationSalutation);
            
            // Depends only on the settings flag; no login value is checked here.
            if (funcName.Contains(IncludeLoginIfExists))
                return _settings.IncludeLoginAndPasswordIntoNotifications;

            // True only when the flag is set and a non-blank password was passed in, e.g. flag
            // true with password "  " gives false.
            if (funcName.Contains(IncludePasswordIfExistsAndAllowed))
                return _settings.IncludeLoginAndPasswordIntoNotifications &&
                       !string.IsNullOrWhiteSpace(_password);

            if (funcName.Contains(CustomPassProfileExamExists))
                return !string.IsNullOrWhiteSpace(_settings.EmployeeEmailNotificationPassProfileExam);
            
            if (funcName.Contains(CustomEmployeeNotificationExamsListExists))
                return !string.IsNullOrWhiteSpace(_settings.EmployeeEmailNotificationExamsList);

            if (funcName.Contains(HasEmployeeGroupResponsibleEmail))
                return !string.IsNullOrWhiteSpace(_employeeGroupResponsibleEmail);
            
            return false;
        }
    }
}
