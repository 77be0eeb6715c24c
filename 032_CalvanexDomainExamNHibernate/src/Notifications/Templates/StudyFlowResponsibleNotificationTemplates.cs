/*
 * Splits a full template text into four parts, main, employee, profile and unadded-employee, each
 * cut from between its own begin and end markers. Every marker is searched ordinally from the
 * start of the text and its first occurrence is used, so the sections may appear in any order.
 * Each begin marker must match in full, including its bracketed note. The parts are public
 * settable properties, so later code may replace them.
 */
using System;

namespace Calvanex.Domain.Exam.NHibernate.Notifications.Templates
{
    /// <summary>
    /// Шаблон сторождения письма ответственному для модуля "Учебные потоки"
    /// </summary>
    public class StudyFlowResponsibleNotificationTemplates : BaseNotificationsTemplates
    {
        private const string BeginMainTemplate = "-----BEGIN MAIN TEMPLATE-----";
        private const string EndMainTemplate = "-----END MAIN TEMPLATE-----";

        private const string BeginEmployeeTemplate = "-----BEGIN EMPLOYEE TEMPLATE (for [unassigned-profiles-by-employees])-----";
        private const string EndEmployeeTemplate = "-----END EMPLOYEE TEMPLATE-----";

        private const string BeginProfileTemplate = "-----BEGIN PROFILE TEMPLATE (for [unassigned-profiles])-----";
        private const string EndProfileTemplate = "-----END PROFILE TEMPLATE-----";

        /// <summary>
        /// The unadded-employee markers differ from the employee markers in the words after BEGIN
        /// and END, so neither marker text contains the other and the two searches do not collide.
        /// </summary>
        private const string BeginUnaddedEmployeesTemplate = "-----BEGIN UNADDED-EMPLOYEE TEMPLATE (for [unadded-employees])-----";
        private const string EndUnaddedEmployeesTemplate = "-----END UNADDED-EMPLOYEE TEMPLATE-----";

        /// <summary>
        /// Шаблон сторождения письма ответственному для модуля "Учебные потоки"
        /// </summary>
        public StudyFlowResponsibleNotificationTemplates(string baseTemplate)
        {
            // Skips the marker and one separator character. The length variables also drop the
            // character before each end marker.
            var beginMainIndex = baseTemplate.IndexOf(BeginMainTemplate, StringComparison.Ordinal) + BeginMainTemplate.Length + 1;
            // E.g. the begin marker at 0 has length 29, so content starts at 30. An end marker at
            // 36 gives length 36 - 30 - 1 = 5, the text at 30 to 34, with the separator at 35 left
            // out.
            var mainLength = baseTemplate.IndexOf(EndMainTemplate, StringComparison.Ordinal) - beginMainIndex - 1;
            MainTemplate = baseTemplate.Substring(beginMainIndex, mainLength);
            
            var beginEmployeeTemplateIndex = baseTemplate.IndexOf(BeginEmployeeTemplate, StringComparison.Ordinal) + BeginEmployeeTemplate.Length + 1;
            var employeeTemplateLength = baseTemplate.IndexOf(EndEmployeeTemplate, StringComparison.Ordinal) - beginEmployeeTemplateIndex - 1;
            EmployeeTemplate = baseTemplate.Substring(beginEmployeeTemplateIndex, employeeTemplateLength);
            
            var beginProfileIndex = baseTemplate.IndexOf(BeginProfileTemplate, StringComparison.Ordinal) + BeginProfileTemplate.Length + 1;
            var profileLength = baseTemplate.IndexOf(EndProfileTemplate, StringComparison.Ordinal) - beginProfileIndex - 1;
            ProfileTemplate = baseTemplate.Substring(beginProfileIndex, profileLength);


            var beginNotAddedEmployeeTemplateIndex = baseTemplate.IndexOf(BeginUnaddedEmployeesTemplate, StringComparison.Ordinal) + BeginUnaddedEmployeesTemplate.Length + 1;
            var notAddedEmployeeTemplateLength = baseTemplate.IndexOf(EndUnaddedEmployeesTemplate, StringComparison.Ordinal) - beginNotAddedEmployeeTemplateIndex - 1;
            UnaddedEmployeesTemplate = baseTemplate.Substring(beginNotAddedEmployeeTemplateIndex, notAddedEmployeeTemplateLength);
        }
        
        public string MainTemplate { get; set; }
        public string EmployeeTemplate { get; set; }
        public string ProfileTemplate { get; set; }
        public string UnaddedEmployeesTemplate { get; set; }
    }
}
