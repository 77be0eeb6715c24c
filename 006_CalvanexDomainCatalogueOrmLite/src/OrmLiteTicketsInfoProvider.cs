/*
 * Builds the ticket settings for a course. It loads the course facade from the material repository
 * and reads the ticket parameters from it. It then wraps a ticket repository created for the
 * course in a lazily loading tickets info object. Whether tickets may be deleted depends on the
 * node of the executing module.
 */
using System;
using Calvanex.Core;
using Calvanex.Courses;
using Calvanex.Domain.Catalogue.Entities;
using Calvanex.Domain.Catalogue.Entities.Pseudo;
using Calvanex.Domain.Catalogue.OrmLite.Repositories.Lazy;
using Calvanex.Domain.Catalogue.Tickets;
using JALNOTIX.Core;
using TicketsInfo = Calvanex.Domain.Catalogue.Entities.Pseudo.TicketsInfo;

namespace Calvanex.Domain.Catalogue.OrmLite
{
    public class OrmLiteTicketsInfoProvider : ITicketsInfoProvider
    {
        private readonly global::Calvanex.Core.IMaterialRepository<ICourseFacade> _coursesRepository;
        private readonly ITicketRepositoryFactory _ticketRepositoryFactory;

        public OrmLiteTicketsInfoProvider(global::Calvanex.Core.IMaterialRepository<ICourseFacade> coursesRepository,
            ITicketRepositoryFactory ticketRepositoryFactory)
        {
            if (coursesRepository == null)
                throw new ArgumentNullException("coursesRepository");

            if (ticketRepositoryFactory == null)
                throw new ArgumentNullException("ticketRepositoryFactory");

            _coursesRepository = coursesRepository;
            _ticketRepositoryFactory = ticketRepositoryFactory;
        }

        public TicketsInfo GetTicketsInfo(Course course)
        {
            if (course == null)
                throw new ArgumentNullException("course");

            // The current node's id is compared below with the node that created the course, so
            // only that node may delete tickets, and only when the course is not commercial.
            var nodeId = PContext.ExecutingModule.Context.NodeData.Id;

            var courseFacade = _coursesRepository.Load(course.FileName);
            // A course whose facade cannot be loaded gives null instead of an exception.
            if (courseFacade == null)
                return null;

            string questionsInTicketVal;
            // A missing parameter counts as "0". A stored value that is not an integer makes
            // int.Parse throw FormatException, while "5" gives 5.
            if (!courseFacade.TicketsInfo.Params.TryGetValue("QuestionsInTicket", out questionsInTicketVal))
                questionsInTicketVal = "0";

            string allowedMistakesCount;
            if (!courseFacade.TicketsInfo.Params.TryGetValue("MaxErrors", out allowedMistakesCount))
                allowedMistakesCount = "0";

            return new LazyTicketsInfo(_ticketRepositoryFactory.Create(course))
            {
                AllowDeleteTickets = courseFacade.CourseInfo.Source != Calvanex.Courses.CourseSource.Commercial &&
                                     nodeId == course.UserCourseCreatorNodeId,
                QuestionsInTicket = int.Parse(questionsInTicketVal),
                AllowedMistakesCount = int.Parse(allowedMistakesCount)
            };
        }
    }
}
