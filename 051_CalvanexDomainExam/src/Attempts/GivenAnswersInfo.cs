/*
 * Carries the answers given to one question, as ids or text contents, with their answer type and
 * correctness flags.
 */
namespace Calvanex.Domain.Exam.Attempts {
    using Common.Questions;

    public class GivenAnswersInfo {
        public CourseAnswerType Type { get; set; }

        public int[] Ids { get; set; } 

        public string[] Contents { get; set; }

        public bool IsFromEventStore { get; set; }

        public bool IsCorrect { get; set; }
    }
}
