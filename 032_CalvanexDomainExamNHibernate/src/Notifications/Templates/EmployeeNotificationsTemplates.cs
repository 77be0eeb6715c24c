/*
 * Cuts one template text into three parts (main, profile and course) by finding fixed begin and
 * end marker lines and keeping what lies between each pair. The three parts become settable
 * properties that the caller fills in further, and the inherited Preprocess can be run on any of
 * them.
 */
using System;
using Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions;

namespace Calvanex.Domain.Exam.NHibernate.Notifications.Templates
{
    /// <summary>
    /// Представляет собой класс, представляющий информацию об наборе шаблонов email-уведомлений для профилей квалификации.
    /// </summary>
    public class EmployeeNotificationsTemplates : BaseNotificationsTemplates
    {
        /// <summary>
        /// Markers are found by exact ordinal match, so a marker line in the template file must
        /// match these strings character for character.
        /// </summary>
        private const string BeginMainTemplate = "-----BEGIN MAIN TEMPLATE-----";
        private const string EndMainTemplate = "-----END MAIN TEMPLATE-----";
        private const string BeginProfileTemplate = "-----BEGIN PROFILE TEMPLATE (for [overdue-profiles], [upcomming-profiles])-----";
        private const string EndProfileTemplate = "-----END PROFILE TEMPLATE-----";
        private const string BeginCourseTemplate = "-----BEGIN COURSE TEMPLATE (for [courses])-----";
        private const string EndCourseTemplate = "-----END COURSE TEMPLATE-----";

        /// <summary>
        /// Конструктор
        /// </summary>
        public EmployeeNotificationsTemplates(string baseTemplate)
        {
            // Skips the marker and one more character, which assumes a single character such as
            // '\n' separates the marker from the body. For example, a marker of length L at index
            // 0 gives a start of L+1.
            var mainTemplateStartIndex = baseTemplate.IndexOf(BeginMainTemplate, System.StringComparison.Ordinal) + BeginMainTemplate.Length + 1;
            // Drops the one character before the end marker. With the example above and the body
            // "Hi", the end marker sits at L+4, so the length is L+4-(L+1)-1 = 2. A missing end
            // marker gives a negative length, and Substring throws ArgumentOutOfRangeException.
            var mainTemplateLegth = baseTemplate.IndexOf(EndMainTemplate, System.StringComparison.Ordinal) - mainTemplateStartIndex - 1;
            MainTemplate = baseTemplate.Substring(mainTemplateStartIndex, mainTemplateLegth);

            var profileTemplateStartIndex = baseTemplate.IndexOf(BeginProfileTemplate, System.StringComparison.Ordinal) + BeginProfileTemplate.Length + 1;
            var profileTemplateLegth = baseTemplate.IndexOf(EndProfileTemplate, System.StringComparison.Ordinal) - profileTemplateStartIndex - 1;
            ProfileTemplate = baseTemplate.Substring(profileTemplateStartIndex, profileTemplateLegth);

            var courseTemplateStartIndex = baseTemplate.IndexOf(BeginCourseTemplate, System.StringComparison.Ordinal) + BeginCourseTemplate.Length + 1;
            var courseTemplateLegth = baseTemplate.IndexOf(EndCourseTemplate, System.StringComparison.Ordinal) - courseTemplateStartIndex - 1;
            CourseTemplate = baseTemplate.Substring(courseTemplateStartIndex, courseTemplateLegth);
        }

        #region [.Public properties.]

        /// <summary>
        /// Шаблон для всех уведомлений.
        /// </summary>
        public string MainTemplate { get; set; }

        /// <summary>
        /// Шаблон для описания профиля квалификации.
        /// </summary>
        public string ProfileTemplate { get; set; }

        /// <summary>
        /// Шаблон для описания курса.
        /// </summary>
        public string CourseTemplate { get; set; }

        #endregion
    }
}
