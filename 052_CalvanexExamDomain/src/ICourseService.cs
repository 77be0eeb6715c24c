/*
 * Sets course statuses from attempts of one type, with an option to skip the one-attempt check;
 * also counts the courses' questions and reads a nullable questionnaire flag.
 */
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain;

public interface ICourseService
{
    void SetCoursesStatuses(ICollection<Attempt> attempts, ICollection<Course> courses, AttemptType type,
        bool disableOneAttemptPerExamСheck);

    Task<int> GetCountQuestionsAsync(ICollection<Course> courses);

    Task<bool?> GetIsQuestionnairePropAsync(string courseFileName);
}
