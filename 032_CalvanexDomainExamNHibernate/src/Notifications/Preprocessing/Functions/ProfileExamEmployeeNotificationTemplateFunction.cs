/*
 * Adds two profile-exam conditions for employee notifications on top of a wrapped function: each
 * call checks its own names first and passes any other name, with its parameters, to the wrapped
 * function.
 */
using System;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.Exam.NHibernate.Notifications.Preprocessing.Functions
{
    public class ProfileExamEmployeeNotificationTemplateFunction : INotificationTemplateFunction
    {
        private const string EarlyAccessDateLessThanNextDate = "early-access-date-less-than-next-date()";
        private const string HasProfileCourses = "has-profile-courses()";

        private readonly INotificationTemplateFunction _function;
        private readonly MonitoringFlattenedProfileResult _profileExam;

        public ProfileExamEmployeeNotificationTemplateFunction(INotificationTemplateFunction function, MonitoringFlattenedProfileResult profileExam)
        {
            _function = function;
            _profileExam = profileExam;
        }

        public bool Execute(string funcName, params string[] @params)
        {
            // True when early access precedes the next date, except when the next date equals
            // DateTime.Today, which is midnight of the current day.
            if (funcName.Contains(EarlyAccessDateLessThanNextDate))
                return _profileExam.ExamEarlyAccessDate < _profileExam.NextDate && 
                       _profileExam.NextDate != DateTime.Today;

            // A null course list is treated like an empty one.
            if (funcName.Contains(HasProfileCourses))
                return _profileExam.Courses != null && _profileExam.Courses.Count > 0;

            return _function.Execute(funcName, @params);
        }
    }
}
