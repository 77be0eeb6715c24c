/*
 * Decides whether given answer numbers and content are correct for a test question of a given
 * answer type.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.Courses;

namespace Calvanex.Briefing.Domain
{
    public interface IAnswersChecker
    {
        bool Check(TestQuestion question, int[] answer, string[] content, CourseAnswerType type);
    }
}
