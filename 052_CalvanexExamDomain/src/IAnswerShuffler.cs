/*
 * Returns answers reordered for an answer type, taking shuffleAll and godMode flags as inputs.
 */
using Calvanex.Exam.Domain.Entities;

namespace Calvanex.Exam.Domain;

public interface IAnswerShuffler
{
    CourseQuestionAnswer[] Shuffle(CourseQuestionAnswer[] answers, CourseAnswerType answerType,
        bool shuffleAll, bool godMode);
}
