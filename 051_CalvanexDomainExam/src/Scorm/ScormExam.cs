/*
 * Evaluates a profile's SCORM attempts against its courses. Preliminary pass and fail both require
 * exactly one attempt per course. GetPercent divides correct answers from the chosen attempt list
 * by the total course questions and truncates. Example: attempts of 10 questions with 2 errors and
 * 20 with 5 give 23, and courses of 10 and 20 give 30, so 2300 / 30 = 76.
 */
using Calvanex.Domain.Exam.Scorm;
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Domain.Exam.Scorm
{
    public class ScormExam
    {
        public int CourseCount { get; set; }
        public ICollection<ScormAttempt> ExamAttempts { get; set; }
        public ICollection<ScormAttempt> PreliminaryExamAttempts { get; set; }

        /// <summary>
        /// Сдан ли предварительный экзамен
        /// </summary>
        public bool IsPreliminaryExamPassed()
        {
            if (PreliminaryExamAttempts != null)
            {
                // Both preliminary checks return false until the attempt count equals CourseCount.
                // Example: with CourseCount 3, two passed attempts are neither passed nor failed;
                // three attempts with one failed counts as failed.
                return PreliminaryExamAttempts.All(e => e.IsPassed) &&
                       PreliminaryExamAttempts.Count == CourseCount;
            }

            return false;
        }

        /// <summary>
        /// Провален ли предварительный экзамен
        /// </summary>
        public bool IsPreliminaryExamFailed()
        {
            if (PreliminaryExamAttempts!= null)
            {
                return PreliminaryExamAttempts.Any(e => !e.IsPassed) &&
                       PreliminaryExamAttempts.Count == CourseCount;
            }

            return false;
        }

        public bool ContainsOnlyPreliminaryExamAttempts()
        {
            // True when there are no regular exam attempts, whether the list is null or empty.
            return ExamAttempts == null || ExamAttempts.Count == 0;
        }

        /// <summary>
        /// Получить процент правильно пройденных курсов
        /// </summary>
        /// <param name="isPreliminaryExam">Является предварительным экзаменом или нет</param>
        /// <param name="courses">Список курсов профиля</param>
        public int GetPercent(bool isPreliminaryExam, ICollection<ScormCourse> courses)
            => (int)((double)(isPreliminaryExam ? PreliminaryExamAttempts : ExamAttempts)
                 .Sum(e => (e.QuestionsCount - e.ErrorsCount)) * 100 / courses.Sum(course => course.QuestionsCount));
    }
}
