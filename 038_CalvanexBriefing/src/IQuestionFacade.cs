/*
 * Exposes the provider of briefing questions for a material.
 */
using Calvanex.Briefing.Briefings;
using Calvanex.Briefing.Domain;
using Calvanex.Courses;

namespace Calvanex.Briefing
{
    public interface IQuestionFacade
    {
        ICourseMemberProvider<BriefingQuestion> Questions { get; }
    }
}
