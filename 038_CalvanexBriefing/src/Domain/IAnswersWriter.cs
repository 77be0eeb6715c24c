/*
 * Converts answer content into strings according to the answer type.
 */
using Calvanex.Briefing.Domain.Entities;
using Calvanex.Courses;

namespace Calvanex.Briefing.Domain
{
    public interface IAnswersWriter
    {
        string[] Write(string[] content, CourseAnswerType type);
    }
}
