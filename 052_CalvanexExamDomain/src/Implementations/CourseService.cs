/*
 * Derives per-course statuses from a user's attempts and reads ticket data from the cached course
 * provider. SetCoursesStatuses filters attempts by type, classifies each course as passed,
 * awaiting or available, and attaches the id of the latest finished attempt. The other two methods
 * read QuestionsInTicket and IsQuestionnaire from cached courses.
 */
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain.Implementations;

public class CourseService : ICourseService
{
    private readonly ICoursePathProvider _coursePathProvider;
    private readonly ICachedCourseProvider _cachedCourseProvider;

    public CourseService(ICoursePathProvider coursePathProvider, ICachedCourseProvider cachedCourseProvider)
    {
        _coursePathProvider = coursePathProvider;
        _cachedCourseProvider = cachedCourseProvider;
    }

    public void SetCoursesStatuses(
        ICollection<Attempt> attempts,
        ICollection<Course> courses,
        AttemptType type,
        bool disableOneAttemptPerExamСheck
    )
    {
        // Today's window runs from local midnight up to, but not including, the next midnight.
        var start = DateTime.Today;
        var end = start.AddDays(1);

        // Список курсов в которых есть сданные попытки
        var passedCourses = attempts
            .Where(e => e.AttemptType == type && e.IsPassed)
            .Select(e => e.MaterialId)
            .ToList();

        // Список курсов в которых есть не сданные попытки, созданные сегодня и завершившиеся до конца сегодняшнего дня
        var awaitingCourses = attempts
            .Where(e => e.AttemptType == type && !e.IsPassed)
            .Where(e => e.CreatedBy >= start && e.FinishTime < end && e.FinishTime != null)
            .Select(e => e.MaterialId)
            .Distinct()
            .Except(passedCourses)
            .ToList();

        // Maps each material to the id, as a string, of its finished attempt with the latest
        // FinishTime.
        var courseAttempts = attempts
            .Where(a => a.AttemptType == type && a.IsFinished())
            .GroupBy(a => a.MaterialId)
            .ToDictionary(
                g => g.Key,
                g => g.OrderByDescending(e => e.FinishTime)
                    .FirstOrDefault()?.Id.ToString() ?? string.Empty
            );


        foreach (var course in courses)
        {
            // Passed wins over awaiting: a course passed earlier and failed today is still treated
            // as passed.
            if (passedCourses.Contains(course.Id))
            {
                // With the one-attempt check disabled, a passed course becomes AlreadyPassed;
                // otherwise it becomes NeedReschedule.
                course.Status = disableOneAttemptPerExamСheck ? CourseStatus.AlreadyPassed : CourseStatus.NeedReschedule;
            }
            else if (awaitingCourses.Contains(course.Id))
            {
                course.Status = CourseStatus.Awaiting;
            }
            else
            {
                course.Status = CourseStatus.Available;
            }

            // Available courses keep whatever LastAttemptId they already had; other courses get
            // one only if they have a finished attempt of this type.
            if (course.Status != CourseStatus.Available && courseAttempts.ContainsKey(course.Id))
            {
                course.LastAttemptId = courseAttempts[course.Id];
            }
        }
    }

    public async Task<int> GetCountQuestionsAsync(ICollection<Course> courses)
    {
        var count = 0;
        foreach (var course in courses)
        {
            var cachedCourse = await _cachedCourseProvider.GetAsync(course.FileName)
                .ConfigureAwait(false);
            // Courses are loaded one after another. A course with no usable QuestionsInTicket adds
            // 0, and an empty collection returns 0.
            count += cachedCourse.QuestionsInTicket;
        }

        return count;
    }

    public async Task<bool?> GetIsQuestionnairePropAsync(string courseFileName)
    {
        var cached = await _cachedCourseProvider.GetAsync(courseFileName)
            .ConfigureAwait(false);
        return cached.IsQuestionnaire;
    }
}
