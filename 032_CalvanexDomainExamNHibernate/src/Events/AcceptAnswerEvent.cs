using System;
using Calvanex.Domain.Common.Questions;

namespace Calvanex.Domain.Exam.NHibernate.Events
{
    /// <summary>
    /// Payload for AcceptAnswer (as the exam service writes it); the reducer stores the answer
    /// to QuestionId of AttemptId on the named node.
    /// </summary>
    public class AcceptAnswerEvent
    {
        public DateTime Timestamp { get; set; }
        public Guid AttemptId { get; set; }
        public Guid QuestionId { get; set; }
        public int[] Ids { get; set; }
        public string[] Contents { get; set; }
        public bool IsCorrect { get; set; }
        public CourseAnswerType AnswerType { get; set; }
        public string CalvanexNodeName { get; set; }
        public Guid EmployeeId { get; set; }
    }
}
