/*
 * Gets or creates the CachedCourseSchema for a Course, taking its ICourseFacade as well.
 */
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Exam.Entities;

namespace Calvanex.Domain.Exam.NHibernate.Factories
{
    public interface IDisconnectedCachedCourseFactory
    {
        CachedCourseSchema GetOrCreateCachedCourse(Course course, ICourseFacade facade);
    }
}
