/*
 * Question data for a course-wide preparation attempt. It adds the topic question percentage, the
 * allowed mistake percentage and a file name.
 */
namespace Calvanex.Domain.Exam.NHibernate.Attempts.Dto
{
    public class PrepareOnCourseAttemptGetQuestionDto : AttemptGetQuestionDto
    {
        public double QuestionsFromTopicPercent { get; set; }
        public double AllowedMistakesPercent { get; set; }
        public string FileName { get; set; }
    }
}
