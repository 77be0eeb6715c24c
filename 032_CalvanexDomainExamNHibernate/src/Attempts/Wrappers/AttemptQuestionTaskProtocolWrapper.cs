/*
 * Wraps an attempt task for a protocol view: every overridden property reads and writes through to
 * the wrapped task, while AnswerText is set once in the constructor. The original answer text is
 * kept when the task was answered or the attempt is not ExamHomeWork, and only if it is not the
 * empty list markup "<ul></ul>"; otherwise the localized time-end message is used. For example, an
 * unanswered homework task shows that message, while an unanswered task of another attempt type
 * shows its own text. Later changes to the wrapped task's AnswerText are not reflected.
 */
using System;
using Calvanex.Domain.Exam.Entities;
using Calvanex.Domain.Exam.I18N;

namespace Calvanex.Domain.Exam.NHibernate.Attempts.Wrappers
{
    public class AttemptQuestionTaskProtocolWrapper : AttemptQuestionTask
    {
        private AttemptQuestionTask _task;

        public AttemptQuestionTaskProtocolWrapper(AttemptQuestionTask task, AttemptType attemptType)
        {
            if (task == null)
                throw new ArgumentNullException("task");
            _task = task;
            AnswerText = (_task.IsAnswered || attemptType != AttemptType.ExamHomeWork) && _task.AnswerText != "<ul></ul>" ? _task.AnswerText : EntityStrings.TimeEndMessage;
        }

        public override DateTime? AnswerTimestamp
        {
            get { return _task.AnswerTimestamp; }
            set { _task.AnswerTimestamp = value; }
        }

        public override Int32[] GivenAnswerNumbers
        {
            get { return _task.GivenAnswerNumbers; }
            set { _task.GivenAnswerNumbers = value; }
        }

        public override Int32 Id
        {
            get { return _task.Id; }
            set { _task.Id = value; }
        }

        public override Boolean IsAnswered
        {
            get { return _task.IsAnswered; }
            set { _task.IsAnswered = value; }
        }

        public override Boolean IsCorrect
        {
            get { return _task.IsCorrect; }
            set { _task.IsCorrect = value; }
        }

        public override Int32 Order
        {
            get { return _task.Order; }
            set { _task.Order = value; }
        }

        public override CachedQuestion Question => _task.Question;
    }
}
