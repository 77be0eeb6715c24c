/*
 * Builds a ticket view of one exam attempt: its question tasks from the repository, in task order,
 * each with number, question id, task id and completion flag.
 */
using System;
using System.Linq;
using Calvanex.Domain.Exam.Entities.Pseudo;
using Calvanex.Domain.Exam.NHibernate.Schema;
using Calvanex.Domain.Exam.Tickets;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Tickets
{
    public class NHibernateTicketInfoProvider : ITicketInfoProvider
    {
        private readonly IRepository<AttemptQuestionTaskSchema, int> _repository;

        public NHibernateTicketInfoProvider(IRepository<AttemptQuestionTaskSchema, int> repository)
        {
            // Fails at construction rather than on the first query.
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            _repository = repository;
        }

        public TicketInfo GetByAttemptId(Guid attemptId)
        {
            // The query runs at ToArray. An attempt with no tasks gives an empty Tasks array, and
            // Number repeats Order as stored.
            var tasks = _repository.Where(t => t.AttemptMapped.Id == attemptId).OrderBy(t => t.Order).Select(t => new TicketInfoTask
            {
                Number = t.Order,
                QuestionId = t.QuestionMapped.UniqueId, 
                TaskId = t.Id,
                IsComplete = t.IsAnswered
            }).ToArray();

            return new TicketInfo
            {
                Tasks = tasks
            };
        }
    }
}
