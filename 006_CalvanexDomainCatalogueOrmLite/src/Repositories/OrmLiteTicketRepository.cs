/*
 * Exposes the tickets of one course, read from its course file through the facade repository and
 * wrapped as lazily loaded Ticket objects. Lookups by number, by id and for all tickets reopen the
 * file on each call. Only user courses allow deletion, which goes through the course service and
 * then lowers the stored and in-memory ticket counts. Adding and updating are not supported.
 */
using System;
using Calvanex.Courses.Model;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Courses.Generation.Generators.Course;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.Tickets;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy;
using ICourseService = Calvanex.Courses.Generation.Generators.Course.ICourseService;

namespace Calvanex.Domain.Catalogue.OrmLite.Repositories
{
    using Ticket = Entities.Pseudo.Ticket;

    public class OrmLiteTicketRepository : ITicketRepository
    {
        private readonly Entities.Course _course;
        private readonly ICourseRepository _courseRepository;
        private readonly global::Calvanex.Core.IMaterialRepository<ICourseFacade> _facadeRepository;
        private readonly ICourseService _courseService;
        /// <summary>
        /// Static, so deletions are serialized across every instance rather than per course.
        /// </summary>
        private static readonly object _lockDeleteTicket = new object();
        public OrmLiteTicketRepository(Entities.Course course, ICourseRepository courseRepository, 
                                       global::Calvanex.Core.IMaterialRepository<ICourseFacade> facadeRepository, ICourseService courseService)
        {
            if (course == null)
                throw new ArgumentException("course should contain value");
            if (facadeRepository == null)
                throw new ArgumentNullException("facadeRepository");
            if (courseService == null)
                throw new ArgumentNullException("courseService");
            if (courseRepository == null)
                throw new ArgumentNullException("courseRepository");
            _course = course;
            _facadeRepository = facadeRepository;
            _courseService = courseService;
            _courseRepository = courseRepository;
        }

        private ICourseFacade OpenCourse()
        {
            return _facadeRepository.Load(_course.FileName);
        }

        /// <summary>
        /// The ticket's questions are handed to LazyTicket unread; the title is the localized
        /// ticket format filled with the ticket number.
        /// </summary>
        private static Ticket MapTicket(CourseTicket ticket)
        {
            return new LazyTicket(ticket.Questions)
            {
                Number = ticket.Number,
                UniqueId = ticket.Id,
                Title = string.Format(I18N.EntityStrings.FormatTicket, ticket.Number),
            };
        }

        /// <summary>
        /// Getting Ticket by number.
        /// Exeptions: No.
        /// </summary>
        /// <param name="number">Number of Ticket.</param>
        /// <returns>Ticket with given number.</returns>
        public Ticket GetByNumber(int number)
        {
            // Only the first ticket with the number is used; null is returned when none matches.
            var rawtTicket = OpenCourse().Tickets.FirstOrDefault(t => t.Number == number);
            return rawtTicket == null ? (Ticket)null : MapTicket(rawtTicket);
        }

        /// <summary>
        /// A course that is not a UserCourse, or a ticket the course service does not delete,
        /// leaves both counts unchanged.
        /// </summary>
        public void DeleteById(Guid id)
        {
            var course = _course as UserCourse;
            if (course == null)
                return;
                lock (_lockDeleteTicket)
                {
                    var deleteBool = _courseService.DeleteTicket(course, id);
                    if (!deleteBool) return;
                    // The in-memory TicketsCount drops only when the repository reports that it
                    // lowered the stored count, so a course with 5 tickets shows 4 only after both
                    // the deletion and the decrement succeed.
                    var decremented = _courseRepository.DecrementTicketsCount(course);
                    if(decremented) this._course.TicketsCount--;
                }
        }

        public IEnumerable<Ticket> GetAll()
        {
            // ToList maps every ticket immediately, so the returned sequence is not evaluated
            // lazily against the loaded course.
            return OpenCourse().Tickets.Select(MapTicket).ToList();
        }

        public Ticket GetById(Guid id)
        {
            var rawTicket = OpenCourse().Tickets.GetById(id);
            if (rawTicket == null)
                return null;
            return MapTicket(rawTicket);
        }

        /// <summary>
        /// Cannot modify Ticket using this method.
        /// Exeptions: NotSupportedException
        /// </summary>
        /// <exception cref="System.NotSupportedException" />
        public void Update(Ticket entity)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Cannot add Ticket using this method.
        /// Exeptions: NotSupportedException
        /// </summary>
        /// <exception cref="System.NotSupportedException" />
        public Guid Add(Ticket entity)
        {
            throw new NotSupportedException();
        }
    }
}
