using System;
using System.Collections.Generic;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Exam.ViewModels
{
    /// <summary>
    /// The ticket's question numbers (Test/QuestionsList, LmsIntegration/QuestionsList): its tasks and the current question.
    /// </summary>
    public class QuestionsListViewModel
    {
        public Guid AttemptId { get; set; }

        public bool NavigationAllowed { get; set; }

        public Guid CurrentQuestionId { get; set; }

        public IEnumerable<TicketInfoTask> Tasks { get; set; }
    }
}
