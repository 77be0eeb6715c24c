/*
 * Builds preparation state maps for one employee and one course file inside a read unit of work.
 * GetCourseStates keys each topic's recorded state by topic id, and GetTopicStates keys each
 * answered question of one topic by question id. Both methods project the matching rows to a list,
 * sort it by attempt start time and then by row id, and write the rows into a dictionary, so a
 * later row overwrites an earlier one for the same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvanex.Domain.Catalogue.Content;
using Calvanex.Domain.Common.Prepare;
using Calvanex.Domain.Exam.NHibernate.Schema;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate.Catalogue
{
    /// <summary>
    /// Reads an employee's preparation states from the stored preparation attempts on a course: a
    /// topic's state as its topic result records it, a question's state from its answered task
    /// (correct: passed, else failed). Of several attempts, the latest one's state is kept.
    /// </summary>
    public class NHibernatePrepareTopicStatesProvider : IPrepareStatesProvider
    {
        private readonly IRepositoryFactory _repositoryFactory;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        /// <summary>
        /// Both dependencies are required; a null one throws ArgumentNullException before any field
        /// is set.
        /// </summary>
        public NHibernatePrepareTopicStatesProvider(IRepositoryFactory repositoryFactory, IUnitOfWorkFactory unitOfWorkFactory)
        {
            if (repositoryFactory == null)
                throw new ArgumentNullException(nameof(repositoryFactory));
            if (unitOfWorkFactory == null)
                throw new ArgumentNullException(nameof(unitOfWorkFactory));

            _repositoryFactory = repositoryFactory;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public IDictionary<Guid, PrepareState> GetCourseStates(string courseFileName, Guid employeeId)
        {
            // The query runs at ToList, which must happen while this read unit of work is open;
            // the ordering and the dictionary build then run in memory.
            using (_unitOfWorkFactory.CreateRead())
            {
                var results = _repositoryFactory.CreateFor<PrepareTopicResultSchema, int>()
                    .Where(r => r.AttemptMapped.ConcreteEmployeeId == employeeId
                                && !r.AttemptMapped.IsDeleted
                                && r.AttemptMapped.TestMapped.FileName == courseFileName)
                    .Select(r => new { r.TopicMapped.UniqueId, r.TopicState, r.AttemptMapped.StartTime, r.Id })
                    .ToList();

                var states = new Dictionary<Guid, PrepareState>();
                // Example: topic T recorded Failed in an attempt started Monday and Passed in one
                // started Tuesday. Tuesday's row is written last, so T maps to Passed. Row id
                // breaks ties between rows whose attempts share a start time.
                foreach (var result in results.OrderBy(r => r.StartTime).ThenBy(r => r.Id))
                    states[result.UniqueId] = result.TopicState;
                return states;
            }
        }

        public IDictionary<Guid, PrepareState> GetTopicStates(string courseFileName, Guid topicId, Guid employeeId)
        {
            using (_unitOfWorkFactory.CreateRead())
            {
                // Unanswered tasks are filtered out in the query, so a question with no answered
                // task gets no key in the result.
                var tasks = _repositoryFactory.CreateFor<AttemptQuestionTaskSchema, int>()
                    .Where(t => t.AttemptMapped.ConcreteEmployeeId == employeeId
                                && !t.AttemptMapped.IsDeleted
                                && t.AttemptMapped.TestMapped.FileName == courseFileName
                                && t.QuestionMapped.TopicMapped.UniqueId == topicId
                                && t.IsAnswered)
                    .Select(t => new { t.QuestionMapped.UniqueId, t.IsCorrect, t.AttemptMapped.StartTime, t.Id })
                    .ToList();

                var states = new Dictionary<Guid, PrepareState>();
                foreach (var task in tasks.OrderBy(t => t.StartTime).ThenBy(t => t.Id))
                    states[task.UniqueId] = task.IsCorrect ? PrepareState.Passed : PrepareState.Failed;
                return states;
            }
        }
    }
}
