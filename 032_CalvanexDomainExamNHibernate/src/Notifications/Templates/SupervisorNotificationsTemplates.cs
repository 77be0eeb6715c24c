/*
 * Splits a full template text into five parts, main, profile, employee, profile-courses and
 * course, each cut from between its begin and end markers. One character is skipped after each
 * begin marker and one dropped before each end marker. Markers are found by ordinal,
 * case-sensitive search from the start of the text, so sections may come in any order, and the
 * first occurrence of each marker is used. The parts are stored in settable properties.
 */
using System;

namespace Calvanex.Domain.Exam.NHibernate.Notifications.Templates
{
    public class SupervisorNotificationsTemplates : BaseNotificationsTemplates
    {
        private const string BeginMainTemplate = "-----BEGIN MAIN TEMPLATE-----";
        private const string EndMainTemplate = "-----END MAIN TEMPLATE-----";

        /// <summary>
        /// This begin marker text must appear exactly, including the bracketed list of
        /// placeholders, for the section to be found.
        /// </summary>
        private const string BeginProfileTemplate = "-----BEGIN PROFILE TEMPLATE (for [overdue-profiles], [upcomming-profiles], [passed-profiles])-----";
        private const string EndProfileTemplate = "-----END PROFILE TEMPLATE-----";

        private const string BeginEmployeeTemplate = "-----BEGIN EMPLOYEE TEMPLATE (for [employees])-----";
        private const string EndEmployeeTemplate = "-----END EMPLOYEE TEMPLATE-----";

        private const string BeginProfileCoursesTemplate = "-----BEGIN PROFILE-COURSES TEMPLATE (for [profile-courses])-----";
        /// <summary>
        /// The profile-courses end marker contains neither the profile nor the course end marker
        /// text, so those searches cannot stop at it.
        /// </summary>
        private const string EndProfileCoursesTemplate = "-----END PROFILE-COURSES TEMPLATE-----";

        private const string BeginCourseTemplate = "-----BEGIN COURSE TEMPLATE (for [courses])-----";
        private const string EndCourseTemplate = "-----END COURSE TEMPLATE-----";


        public SupervisorNotificationsTemplates(string baseTemplate)
        {
            var beginMainIndex = baseTemplate.IndexOf(BeginMainTemplate, StringComparison.Ordinal) + 
                                 BeginMainTemplate.Length + 1;
            var mainLength = baseTemplate.IndexOf(EndMainTemplate, StringComparison.Ordinal) - 
                               beginMainIndex - 1;
            // E.g. "...TEMPLATE-----\nHi\n-----END..." gives the two characters Hi. The start
            // index skips the newline after the marker, and the length stops before the newline
            // ahead of the end marker.
            MainTemplate = baseTemplate.Substring(beginMainIndex, mainLength);


            var beginProfileIndex = baseTemplate.IndexOf(BeginProfileTemplate, StringComparison.Ordinal) +
                                    BeginProfileTemplate.Length + 1;
            var profileLength = baseTemplate.IndexOf(EndProfileTemplate, StringComparison.Ordinal) -
                                  beginProfileIndex - 1;
            ProfileTemplate = baseTemplate.Substring(beginProfileIndex, profileLength);


            var beginEmployeeTemplateIndex = baseTemplate.IndexOf(BeginEmployeeTemplate, StringComparison.Ordinal) +
                                             BeginEmployeeTemplate.Length + 1;
            var employeeTemplateLength = baseTemplate.IndexOf(EndEmployeeTemplate, StringComparison.Ordinal) -
                                           beginEmployeeTemplateIndex - 1;
            EmployeeTemplate = baseTemplate.Substring(beginEmployeeTemplateIndex, employeeTemplateLength);

            
            var beginProfileCoursesTemplateIndex = baseTemplate.IndexOf(BeginProfileCoursesTemplate, StringComparison.Ordinal) +
                                                   BeginProfileCoursesTemplate.Length + 1;
            var profileCoursesTemplateLength = baseTemplate.IndexOf(EndProfileCoursesTemplate, StringComparison.Ordinal) -
                                                 beginProfileCoursesTemplateIndex - 1;
            ProfileCoursesTemplate = baseTemplate.Substring(beginProfileCoursesTemplateIndex, 
                                                            profileCoursesTemplateLength);


            var beginCourseTemplateIndex = baseTemplate.IndexOf(BeginCourseTemplate, StringComparison.Ordinal) +
                                           BeginCourseTemplate.Length + 1;
            var courseTemplateLength = baseTemplate.IndexOf(EndCourseTemplate, StringComparison.Ordinal) -
                                         beginCourseTemplateIndex - 1;
            CourseTemplate = baseTemplate.Substring(beginCourseTemplateIndex, courseTemplateLength);
        }

        public string MainTemplate { get; set; }
        public string ProfileTemplate { get; set; }
        public string EmployeeTemplate { get; set; }
        public string ProfileCoursesTemplate { get; set; }
        public string CourseTemplate { get; set; }
    }
}
