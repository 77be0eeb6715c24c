/*
 * Adds supervisor-side conditions for one profile exam on top of a wrapped function. Its own names
 * are checked first, so the login and password conditions are answered here from the profile
 * exam's employee password, ahead of any wrapped function that knows the same names. Every other
 * name goes to the wrapped function with its parameters.
 */
using Calvanex.Domain.Exam.Entities.Pseudo;
using Rendarel.Notifications.Email.Contracts;

namespace Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions
{
    public class ProfileExamSupervisorNotificationTemplateFunction : INotificationTemplateFunction
    {
        private const string HasEmployeeAppointments = "has-employee-appointments()";
        private const string IncludeLoginIfExists = "include-login-if-allowed()";
        private const string IncludePasswordIfExistsAndAllowed = "include-password-if-exists-and-allowed()";
        private readonly INotificationTemplateFunction _function;
        private readonly MonitoringFlattenedProfileResult _profileExam;
        private readonly EmailNotificationSmtpSettings _settings;

        public ProfileExamSupervisorNotificationTemplateFunction(INotificationTemplateFunction function,
                                                                 MonitoringFlattenedProfileResult profileExam, 
                                                                 EmailNotificationSmtpSettings settings)
        {
            _function = function;
            _profileExam = profileExam;
            _settings = settings;
        }

        public bool Execute(string funcName, params string[] @params)
        {
            // An appointment counts as present when its name is non-blank.
            if (funcName.Contains(HasEmployeeAppointments))
                return !string.IsNullOrWhiteSpace(_profileExam.AppointmentName);

            if (funcName.Contains(IncludeLoginIfExists))
                return _settings.IncludeLoginAndPasswordIntoNotifications;

            // Needs both the settings flag and a non-blank employee password on the profile exam;
            // e.g. flag true but an empty password gives false.
            if (funcName.Contains(IncludePasswordIfExistsAndAllowed))
                return _settings.IncludeLoginAndPasswordIntoNotifications && 
                       !string.IsNullOrWhiteSpace(_profileExam.EmployeePassword);

            return _function.Execute(funcName, @params);
        }
    }

}
