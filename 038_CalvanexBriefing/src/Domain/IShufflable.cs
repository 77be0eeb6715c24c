/*
 * Holds the separator constant for matched answer parts, plus contracts for shuffling answers by
 * answer type and for an answer with number, correctness and text.
 */
using System.Collections.Generic;

using Calvanex.Briefing.Domain.Entities;

namespace Calvanex.Briefing.Domain
{
    using Calvanex.Courses;

    public static class ExamConstantManager
    {
        /// <summary>
        /// Hidden paragraph that separates matched parts inside answer text.
        /// </summary>
        public const string matchedSeparator = "<p style=\"display: none;\">MATCHED PARTS SEPARATOR</p>";
    }

    public interface IAnswerShuffler
    {
        IEnumerable<IAnswer> ShuffleAnswers(ICollection<IAnswer> collection, CourseAnswerType type, bool godMode);
    }

    public interface IAnswer
    {
        int Number { get; set; }

        bool IsCorrect { get; set; }

        string GetText { get; set; }
    }
}
