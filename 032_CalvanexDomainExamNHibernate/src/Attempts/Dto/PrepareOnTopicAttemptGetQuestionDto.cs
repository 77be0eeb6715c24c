/*
 * Question data for a topic preparation attempt, adding the topic id.
 */
namespace Calvanex.Domain.Exam.NHibernate.Attempts.Dto
{
    public class PrepareOnTopicAttemptGetQuestionDto : AttemptGetQuestionDto
    {
        public int TopicId { get; set; }
    }
}
