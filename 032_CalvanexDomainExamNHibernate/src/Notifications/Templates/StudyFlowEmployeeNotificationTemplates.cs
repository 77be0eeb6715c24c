/*
 * Splits a full template text into a main part and a profile part, each taken from between its own
 * begin and end markers. The markers are found by ordinal search from the start of the text, so
 * the two sections can appear in either order. One character after each begin marker and one
 * before each end marker are left out.
 */
using System;

namespace Calvanex.Domain.Exam.NHibernate.Notifications.Templates
{
    /// <summary>
    /// Шаблон сторождения письма сотруднику для модуля "Учебные потоки"
    /// </summary>
    public class StudyFlowEmployeeNotificationTemplates : BaseNotificationsTemplates
    {
        private const string BeginMainTemplate = "-----BEGIN MAIN TEMPLATE-----";
        private const string EndMainTemplate = "-----END MAIN TEMPLATE-----";

        /// <summary>
        /// The begin marker must match in full, the bracketed placeholder note included.
        /// </summary>
        private const string BeginProfileTemplate = "-----BEGIN PROFILE TEMPLATE (for [profiles])-----";
        private const string EndProfileTemplate = "-----END PROFILE TEMPLATE-----";


        /// <summary>
        /// Шаблон сторождения письма сотруднику для модуля "Учебные потоки"
        /// </summary>
        public StudyFlowEmployeeNotificationTemplates(string baseTemplate)
        {
            var beginMainIndex = baseTemplate.IndexOf(BeginMainTemplate, StringComparison.Ordinal) + BeginMainTemplate.Length + 1;
            var mainLength = baseTemplate.IndexOf(EndMainTemplate, StringComparison.Ordinal) - beginMainIndex - 1;
            MainTemplate = baseTemplate.Substring(beginMainIndex, mainLength);

            var beginProfileIndex = baseTemplate.IndexOf(BeginProfileTemplate, StringComparison.Ordinal) + BeginProfileTemplate.Length + 1;
            var profileLength = baseTemplate.IndexOf(EndProfileTemplate, StringComparison.Ordinal) - beginProfileIndex - 1;
            ProfileTemplate = baseTemplate.Substring(beginProfileIndex, profileLength);
        }
        
        public string MainTemplate { get; set; }
        public string ProfileTemplate { get; set; }
    }
}
