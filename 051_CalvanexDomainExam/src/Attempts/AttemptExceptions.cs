/*
 * Exception types for attempt errors, all deriving from CalvanexExamException: a disallowed answer
 * change, an already finished attempt, and a missing attempt, question or task.
 */
namespace Calvanex.Domain.Exam.Attempts {
    using System;

    public class AttemptChangeAnswerNotAllowedException : CalvanexExamException {
    }

    public class AttemptFinishedException : CalvanexExamException {
    }

    public class AttemptNotFoundException : CalvanexExamException {
        public AttemptNotFoundException(Guid id) { }
    }

    public class AttemptQuestionNotFoundException : CalvanexExamException
    {
        public AttemptQuestionNotFoundException(Guid attemptId, Guid questionId) { }
    }

    public class AttemptTaskNotFoundException : CalvanexExamException
    {
        public AttemptTaskNotFoundException(int taskId) { }
    }
}
