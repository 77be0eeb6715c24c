/*
 * Extends the answer-setting data with what is needed to serve a question: the attempt id, the
 * answer-order flag, the time limit mode and total, the start time, the ticket number and the
 * question count.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;
using System;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Dto
{
    public class AttemptGetQuestionDto : AttemptSetAnswersDto
    {
        public Guid AttemptId { get; set; }
        public bool RandomAnswersOrder { get; set; }
        public ExamTimeLimit ExamTimeMode { get; set; }
        /// <summary>
        /// Nullable, so a time limit mode can arrive without a total number of seconds.
        /// </summary>
        public int? ExamTotalSeconds { get; set; }
        public DateTime StartTime { get; set; }
        public int TicketNumber { get; set; }
        public int QuestionsCount { get; set; }
    }
}
