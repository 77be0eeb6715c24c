/*
 * Gives an employee's preparation state for a whole course or for one topic in it; the topic call
 * needs the course as well.
 */
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;

namespace Calvanex.Domain.Catalogue.Content
{
    public interface IPrepareCourseStateProvider
    {
        PrepareCourseState GetCourseState(System.Guid concreteEmployeeId, Course course);
        PrepareTopicState GetTopicState(System.Guid concreteEmployeeId, Course course, Topic topic);
    }
}
