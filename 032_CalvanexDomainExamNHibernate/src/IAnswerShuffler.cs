/*
 * Returns a reordered answer collection; the answer type and the shuffleAll and godMode flags go
 * to the implementation.
 */
using System.Collections.Generic;
using Calvanex.Domain.Common.Content;
using Calvanex.Domain.Common.Questions;

namespace Calvanex.Domain.Exam.NHibernate
{
    public interface IAnswerShuffler
    {
        ICollection<IAnswer> Shuffle(ICollection<IAnswer> answers, CourseAnswerType answerType, bool shuffleAll, bool godMode);
    }
}
