/*
 * Grades a finished exam by counting wrongly answered questions, and passes it only if that count
 * stays within the course's allowed error limit.
 */
using System.Collections.Generic;
using System.Linq;

namespace Calvanex.Courses.Exam
{
    public class DefaultAssessor : IExamAssessor
    {
        private ICourseFacade _course;

        public DefaultAssessor(ICourseFacade course)
        {
            _course = course;
        }

        public bool Assess(System.Guid ticketId, IEnumerable<AnswerAttempt> attempts, out int errorsCount)
        {
            //assess exam
            string maxErrorsString;
            int maxErrors;
            // MaxErrors comes from the course ticket parameters; if it is missing or not an
            // integer the limit is 0, so any wrong answer fails.
            if (!_course.TicketsInfo.Params.TryGetValue("MaxErrors", out maxErrorsString)
                || !int.TryParse(maxErrorsString, out maxErrors))
                maxErrors = 0;

            errorsCount = 0;

            foreach (var attempt in attempts)
            {
                // Both id lists are sorted, so the order of choosing doesn't matter: correct {2,5}
                // against chosen {5,2} is right, chosen {2} is an error. A question also counts as
                // an error when nothing was chosen. Only the attempts passed in are graded.
                var question = _course.Questions.GetById(attempt.QuestionId);

                //get ids of correct answers (ordered)
                var realAnswerIds =
                    question.Answers.Where(a => a.IsCorrect).Select(a => a.Id).OrderBy(a => a);

                //get ids of student's answer (ordered)
                var studentAnswerIds = attempt.Answers.OrderBy(a => a);

                //compare answer ids sequances
                if (attempt.Answers.Length == 0 || !realAnswerIds.SequenceEqual(studentAnswerIds))
                    errorsCount++;
            }

            // Passing means errors ≤ limit: with MaxErrors 2, two wrong answers still pass and
            // three fail.
            return errorsCount <= maxErrors;
        }
    }
}
