/*
 * Scores an attempt by counting tasks that are unanswered or answered wrongly.
 */
using System.Linq;
using Calvanex.Domain.Common;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.Entities.Pseudo;

namespace Calvanex.Domain.Exam.Attempts {

    public class DefaultExamAssessor : IExamAssessor {
        public ExamResult Assess(Attempt attempt) {
            var result = new ExamResult() {
                ErrorsCount = attempt.Tasks.Count(t => !(t.IsAnswered && t.IsCorrect))
            };

            // Passing allows errors up to and including MaxErrors: with MaxErrors 2, two errors
            // pass and three fail.
            result.IsPassed = result.ErrorsCount <= attempt.Test.MaxErrors;

            return result;
        }
    }
}
