/*
 * Holds one student answer: a question id and the chosen answer ids that DefaultAssessor checks.
 */
using System;

namespace Calvanex.Courses.Exam
{
    public class AnswerAttempt
    {
        public AnswerAttempt(Guid questionId, params int[] answerIds)
        {
            QuestionId = questionId;
            Answers = answerIds;
        }

        public Guid QuestionId { get; private set; }
        public int[] Answers { get; private set; }
    }
}
