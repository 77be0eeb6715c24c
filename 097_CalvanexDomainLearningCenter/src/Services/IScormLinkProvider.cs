/*
 * Builds a link string for a SCORM reference within a course.
 */
using Calvanex.Courses;
using Calvanex.Domain.LearningCenter.Entities;

namespace Calvanex.Domain.LearningCenter.Services
{
    public interface IScormLinkProvider
    {
        string GetLink(Course material, CourseScormReference scorm);
    }
}
