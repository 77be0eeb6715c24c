/*
 * Groups one settable property each for a profile factory, an employee factory, a group factory
 * and a course repository, with no logic of its own.
 */
using Calvanex.Domain.Catalogue;
using Calvanex.Domain.Exam.NHibernate.Attempts;
using Calvanex.Domain.Exam.NHibernate.Profiles;

namespace Calvanex.Domain.LearningCenter.Jobs
{
    public class NodeProviders
    {
        public CachedProfileFactory CachedProfileFactory { get; set; }
        public CachedEmployeeFactory CachedEmployeeFactory { get; set; }
        public CachedGroupFactory CachedGroupFactory { get; set; }
        public ICourseRepository CourseRepository { get; set; }
    }
}
