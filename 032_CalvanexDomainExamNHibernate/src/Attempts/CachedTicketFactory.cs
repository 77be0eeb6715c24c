/*
 * Finds or creates the cached database row for a course ticket, keyed by ticket number plus ticket
 * Id. The instance method checks a repository from the factory and returns any match. If there is
 * none, it inserts a new row through the separate optimistic-lock repository, then reads the row
 * back. The static overload only looks up or builds the object and never saves it.
 */
namespace Calvanex.Domain.Exam.NHibernate.Attempts
{
    using Calvanex.Courses;
    using Calvanex.Domain.Exam.NHibernate.Repositories;
    using Calvanex.Domain.Exam.NHibernate.Schema;
    using JALNOTIX.Core;
    using JALNOTIX.Core.Data;
    using System;
    using System.Linq;

    public class CachedTicketFactory
    {
        private readonly IRepositoryFactory _repoFactory;
        /// <summary>
        /// Used only to insert new rows; every read goes through a repository created from
        /// _repoFactory.
        /// </summary>
        private readonly IOptimisticLockDisconnectedCachedTicketSchemaRepository _optimisticLockDisconnectedCachedTicketSchemaRepository;

        public CachedTicketFactory(
            IRepositoryFactory repoFactory,
            IOptimisticLockDisconnectedCachedTicketSchemaRepository optimisticLockDisconnectedCachedTicketSchemaRepository)
        {
            this._repoFactory = repoFactory;
            this._optimisticLockDisconnectedCachedTicketSchemaRepository = optimisticLockDisconnectedCachedTicketSchemaRepository;
        }

        public CachedTicketSchema GetOrCreateCachedTicket(CourseTicket ticket)
        {
            var ticketRepo = this._repoFactory.CreateFor<CachedTicketSchema, int>();
            // A match needs both Number and UniqueId, so the same Id with a different number is
            // treated as a different ticket.
            var cachedTicket = ticketRepo.FirstOrDefault(t => t.Number == ticket.Number && t.UniqueId == ticket.Id);
            if (cachedTicket != null)
            {
                return cachedTicket;
            }

            cachedTicket = new CachedTicketSchema
            {
                UniqueId = ticket.Id,
                Number = ticket.Number,
                QuestionsCount = ticket.Questions.Count
            };
            this._optimisticLockDisconnectedCachedTicketSchemaRepository.Insert(cachedTicket);
            // Reads the row back through the query repository, so callers get the object as that
            // repository sees it rather than the instance just inserted.
            cachedTicket = ticketRepo.FirstOrDefault(t => t.Number == ticket.Number && t.UniqueId == ticket.Id);
            return cachedTicket;
        }

        /// <summary>
        /// Unlike the instance method, a new object built here is returned without being inserted
        /// or saved.
        /// </summary>
        public static CachedTicketSchema GetOrCreateCachedTicket(IRepository<CachedTicketSchema, int> ticketRepository, Guid uniqueId, int number, int questionsCount)
        {
            var cachedTicket = ticketRepository.FirstOrDefault(t => t.Number == number && t.UniqueId == uniqueId);
            if (cachedTicket != null)
            {
                return cachedTicket;
            }

            cachedTicket = new CachedTicketSchema
            {
                UniqueId = uniqueId,
                Number = number,
                QuestionsCount = questionsCount
            };
            return cachedTicket;
        }
    }
}
