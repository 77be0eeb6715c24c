/*
 * Builds a ticket repository bound to a single course. Every repository it creates gets the same
 * course repository, facade repository and course service, which were received and checked in the
 * constructor.
 */
using System;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Courses.Generation.Generators.Course;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Tickets;
using ICourseService = Calvanex.Courses.Generation.Generators.Course.ICourseService;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    public class OrmLiteTicketRepositoryFactory : ITicketRepositoryFactory
    {
        private global::Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;
        private ICourseRepository _courseRepository;
        private ICourseService _courseService;

        public OrmLiteTicketRepositoryFactory(ICourseRepository courseRepository, global::Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository, ICourseService courseService)
        {
            if (facadeRepository == null)
                throw new ArgumentNullException("facadeRepository");
            if (courseRepository == null)
                throw new ArgumentNullException("courseRepository");
            if (courseService == null)
                throw new ArgumentNullException("courseService");
            _facadeRepository = facadeRepository;
            _courseRepository = courseRepository;
            _courseService = courseService;
        }

        public ITicketRepository Create(Course course)
        {
            // A null course is rejected here with ArgumentNullException; the repository's own
            // constructor would report it as a plain ArgumentException.
            if (course == null)
                throw new ArgumentNullException("course");
            return new OrmLiteTicketRepository(course, _courseRepository, _facadeRepository, _courseService);
        }
    }
}
