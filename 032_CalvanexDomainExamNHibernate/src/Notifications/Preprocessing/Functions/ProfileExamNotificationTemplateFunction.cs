/*
 * Adds profile-name conditions for one profile exam on top of a wrapped function. The
 * contains-conditions use the quoted parameters the preprocessor extracts from the condition text.
 * A false result from them does not end the call, so the name falls through the later checks to
 * the wrapped function, which then decides.
 */
using System.Linq;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions
{
    public class ProfileExamNotificationTemplateFunction : INotificationTemplateFunction
    {
        private const string ProfileAlternativeNameContains = "profile-alternative-name-contains";
        private const string ProfileNameContains = "profile-name-contains";
        private const string ProfileAlternativeNameExists = "profile-alternative-name-exists()";

        private readonly INotificationTemplateFunction _function;
        private readonly MonitoringFlattenedProfileResult _profileExam;

        public ProfileExamNotificationTemplateFunction(INotificationTemplateFunction function, MonitoringFlattenedProfileResult profileExam)
        {
            _function = function;
            _profileExam = profileExam;
        }

        public bool Execute(string funcName, params string[] @params)
        {
            if (Contains(funcName, ProfileAlternativeNameContains, _profileExam.ProfileAlternativeName, @params))
                return true;

            if (Contains(funcName, ProfileNameContains, _profileExam.ProfileName, @params))
                return true;

            if (funcName.Contains(ProfileAlternativeNameExists))
                return !string.IsNullOrWhiteSpace(_profileExam.ProfileAlternativeName);

            return _function.Execute(funcName, @params);
        }

        /// <summary>
        /// True when the operator name appears, at least one parameter is given, the field is
        /// non-blank and some non-blank trimmed parameter is a case-sensitive substring of the
        /// field; e.g. field "Sales Manager" with params "hr" and " Sales " matches on "Sales".
        /// </summary>
        private static bool Contains(string funcName, string operatorName, string field, params string[] @params)
        {
            if (!funcName.Contains(operatorName) || @params == null || @params.Length == 0)
                return false;

            return !string.IsNullOrWhiteSpace(field) &&
                   @params.Where(e => !string.IsNullOrWhiteSpace(e)).Any(e => field.Contains(e.Trim()));
        }
    }
}
