/*
 * One attempt's outcome: a pass flag, error and question counts, and its type; ScormExam sums
 * these.
 */
namespace Calvanex.Domain.Exam.Scorm
{
    public class ScormAttempt
    {
        public bool IsPassed { get; set; }
        public int ErrorsCount { get; set; }
        public int QuestionsCount { get; set; }
        public AttemptType AttemptType { get; set; }
    }
}
