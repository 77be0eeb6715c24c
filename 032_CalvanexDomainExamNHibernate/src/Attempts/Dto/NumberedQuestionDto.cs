/*
 * Pairs a cached question with its position number and the total number of questions in the
 * attempt.
 */
using Calvanex.Domain.Exam.NHibernate.Schema;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Dto
{
    public class NumberedQuestionDto
    {
        public int Number { get; set; }
        public int QuestionsCount { get; set; }
        public CachedQuestionSchema Question { get; set; }
    }
}
